/*
 * Holds slide settings as a ScriptableObject asset: an unlock flag, a timer value and a force,
 * each a serialized field that can be edited in the inspector and read or written through its
 * property.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    [CreateAssetMenu(fileName = "AbilityData", menuName = "Character/Abilities Data")]
    public class CharacterAbilities : ScriptableObject
    {
        [Header("Sliding")]
        [SerializeField] bool slideUnlocked;
        [SerializeField] float sliderActionTimer;
        [SerializeField] float slideForce;
        public bool SlideUnlocked { get => slideUnlocked; set => slideUnlocked = value; }
        public float SliderActionTimer { get => sliderActionTimer; set => sliderActionTimer = value; }
        public float SlideForce { get => slideForce; set => slideForce = value; }
    }
}
