/*
 * Holds the shared state and tuning that link the character scripts. KeyboardInput writes the
 * movement and action flags and CharacterRayCast writes IsGrounded and IsCeiling. The controller,
 * camera and dodge state read those flags along with the tuning values. Scripts that reference the
 * same asset see each other's writes, so a flag set earlier in a frame is visible to scripts that
 * run later. The two capsule methods switch a collider between standing and crouched size using
 * the stored heights and centers.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    [CreateAssetMenu(fileName = "ActionsData", menuName = "Character/Actions data")]
    public class CharacterActionsData : ScriptableObject
    {
        //Character movement
        bool moveForward, moveBack, moveRight, moveLeft;
        /// <summary>
        /// Unlike jump, the move, crouch and dodge flags are private fields without SerializeField,
        /// so Unity neither saves nor shows them.
        /// </summary>
        [SerializeField] bool jump;
        bool crouch,dodge;
        [Header("Movement Speed")]
        [SerializeField] float moveSpeed;
        /// <summary>
        /// Used instead of moveSpeed while Crouch is set.
        /// </summary>
        [SerializeField] float crouchMoveSpeed;

        [Header("Jumping")]
        [SerializeField] float jumpForce;
        /// <summary>
        /// Multiplies walking speed while not grounded; for example 5 with 0.5 gives 2.5 units per
        /// second in the air.
        /// </summary>
        [SerializeField] float jumpAirControl;
        /// <summary>
        /// The controller adds gravity times (multiplier − 1), so 1 adds nothing and 2.5 gives a
        /// total fall acceleration of 2.5 g.
        /// </summary>
        [SerializeField] float lowJumpMultiplier, fallMultiplier;
        /// <summary>
        /// Both are floats. CurrentJumps counts jumps since the last grounded reset and is compared
        /// with MaxJumps, so a value of 2 allows one extra jump in the air.
        /// </summary>
        [SerializeField] float maxJumps, currentJumps;
        [SerializeField] float dodgeForce;

        [Header("Camera Settings")]
        [SerializeField] float rotationSpeed;
        /// <summary>
        /// Lower and upper limits for the accumulated camera pitch in degrees, passed as min and
        /// max to Mathf.Clamp.
        /// </summary>
        [SerializeField] float cameraYAxisNegativeClamp;
        [SerializeField] float cameraYAxisPositiveClamp;
        /// <summary>
        /// Rate factor for the Slerp that turns the player toward the camera yaw.
        /// </summary>
        [SerializeField] float playerSpeedRotation;

        [Header("Raycast")]
        [SerializeField] bool isGrounded;
        [SerializeField] bool isCeiling;
        /// <summary>
        /// Ray lengths that CharacterRayCast copies once in Awake, so later edits don't reach it
        /// during play.
        /// </summary>
        [SerializeField] float groundDistance;
        [SerializeField] float ceilingDistance;

        [Header("Capsule Collider settings")]
        [SerializeField] float capsuleResetCenter;
        [SerializeField] float capsuleResetHeight;
        [SerializeField] float capsuleShrinkCenter;
        [SerializeField] float capsuleShrinkHeight;

        public bool MoveForward { get => moveForward; set => moveForward = value; }
        public bool MoveBack { get => moveBack; set => moveBack = value; }
        public bool MoveRight { get => moveRight; set => moveRight = value; }
        public bool MoveLeft { get => moveLeft; set => moveLeft = value; }
        public bool Jump { get => jump; set => jump = value; }
        public bool Crouch { get => crouch; set => crouch = value; }
        public bool Dodge { get => dodge; set => dodge = value; }

        public float MoveSpeed { get => moveSpeed; set => moveSpeed = value; }
        public float CrouchMoveSpeed { get => crouchMoveSpeed; set => crouchMoveSpeed = value; }

        public float JumpForce { get => jumpForce; set => jumpForce = value; }
        public float JumpAirControl { get => jumpAirControl; set => jumpAirControl = value; }
        public float LowJumpMultiplier { get => lowJumpMultiplier; set => lowJumpMultiplier = value; }
        public float FallMultiplier { get => fallMultiplier; set => fallMultiplier = value; }
        public float MaxJumps { get => maxJumps; set => maxJumps = value; }
        public float CurrentJumps { get => currentJumps; set => currentJumps = value; }
        public float DodgeForce { get => dodgeForce; set => dodgeForce = value; }

        public float RotationSpeed { get => rotationSpeed; set => rotationSpeed = value; }
        public float CameraYAxisNegativeClamp { get => cameraYAxisNegativeClamp; set => cameraYAxisNegativeClamp = value; }
        public float CameraYAxisPositiveClamp { get => cameraYAxisPositiveClamp; set => cameraYAxisPositiveClamp = value; }
        public float PlayerSpeedRotation { get => playerSpeedRotation; set => playerSpeedRotation = value; }

        public bool IsGrounded
        {
            get => isGrounded;
            set => isGrounded = value;
        }

        public bool IsCeiling
        {
            get => isCeiling;
            set => isCeiling = value;
        }

        public float GroundDistance
        {
            get => groundDistance;
            set => groundDistance = value;
        }

        public float CeilingDistance
        {
            get => ceilingDistance;
            set => ceilingDistance = value;
        }

        public float CapsuleResetCenter
        {
            get => capsuleResetCenter;
            set => capsuleResetCenter = value;
        }

        public float CapsuleResetHeight
        {
            get => capsuleResetHeight;
            set => capsuleResetHeight = value;
        }

        public float CapsuleShrinkCenter
        {
            get => capsuleShrinkCenter;
            set => capsuleShrinkCenter = value;
        }

        public float CapsuleShrinkHeight
        {
            get => capsuleShrinkHeight;
            set => capsuleShrinkHeight = value;
        }

        /// <summary>
        /// Only the center's y changes, and x and z are kept from the collider. For a capsule along
        /// Y, a height of 2 with a center of 1 spans 0 to 2 locally.
        /// </summary>
        public void ResetCapsuleCollider(CapsuleCollider capsuleCollider)
        {
            capsuleCollider.height = capsuleResetHeight;
            capsuleCollider.center = new Vector3(capsuleCollider.center.x, capsuleResetCenter, capsuleCollider.center.z);
        }

        /// <summary>
        /// With a height of 1 and a center of 0.5 the capsule spans 0 to 1, so the feet stay in
        /// place and only the top comes down.
        /// </summary>
        public void ShrinkCapsuleCollider(CapsuleCollider capsuleCollider)
        {
            capsuleCollider.height = capsuleShrinkHeight;
            capsuleCollider.center = new Vector3(capsuleCollider.center.x, capsuleShrinkCenter, capsuleCollider.center.z);
        }
    }
}
