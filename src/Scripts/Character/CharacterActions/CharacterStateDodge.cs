/*
 * Pushes the character with physics while the animator is in a dodge state. OnStateEnter caches
 * the dodge force from the shared actions asset, the transform of the object tagged "Player" and
 * the Rigidbody above the animator. OnStateUpdate then adds force along each held movement
 * direction until a short timer runs out. OnStateExit clears the animator's Dodge bool and refills
 * the timer for the next dodge.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterStateDodge : StateMachineBehaviour
    {
        [SerializeField] private CharacterActionsData characterActions;

        Rigidbody rigidbody;
        Transform player;
        float dodgeForce;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            dodgeForce = characterActions.DodgeForce;
            // Push directions come from this tagged object's axes, not from the animator's
            // transform, and the lookup runs on every entry into the state.
            player = GameObject.FindWithTag("Player").GetComponent<Transform>();
            rigidbody = animator.GetComponentInParent<Rigidbody>();
        }

        /// <summary>
        /// Each held direction both pushes and spends a frame's time, so holding W with D pushes
        /// diagonally and drains the timer twice as fast. With no direction held, no force is added
        /// and the timer is kept.
        /// </summary>
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (characterActions.MoveForward)
            {
                // Starting from 0.05 with frames of about 0.0167 seconds, force is added on
                // roughly three frames before the timer reaches zero or below.
                if (dodgeActionTimer > 0)
                {
                    rigidbody.AddForce(player.forward * dodgeForce);
                    dodgeActionTimer -= Time.deltaTime;
                }
            }

            if (characterActions.MoveBack)
            {
                if (dodgeActionTimer > 0)
                {
                    rigidbody.AddForce(-player.forward * dodgeForce);
                    dodgeActionTimer -= Time.deltaTime;
                }
            }

            if (characterActions.MoveLeft)
            {
                if (dodgeActionTimer > 0)
                {
                    rigidbody.AddForce(-player.right * dodgeForce);
                    dodgeActionTimer -= Time.deltaTime;
                }
            }

            if (characterActions.MoveRight)
            {
                if (dodgeActionTimer > 0)
                {
                    rigidbody.AddForce(player.right * dodgeForce);
                    dodgeActionTimer -= Time.deltaTime;
                }
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // CharacterController sets this bool on a Dodge pulse, and clearing it here keeps it
            // false until the next pulse.
            animator.SetBool(CharacterStateEnum.Dodge.ToString(), false);
            // The timer is refilled only on exit, not on entry.
            dodgeActionTimer = 0.05f;
        }
        /// <summary>
        /// Seconds of push left in the current dodge.
        /// </summary>
        float dodgeActionTimer = 0.05f;
    }
}
