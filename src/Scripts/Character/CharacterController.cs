/*
 * Moves the character each frame from the flags and tuning in the shared actions asset. Update
 * runs in a fixed order: it starts the dodge animation on a Dodge pulse, moves the transform along
 * its own axes and applies a jump impulse if one is allowed. It then adds extra gravity to the
 * Rigidbody and sets the collider to crouched or standing size. Walking writes the position
 * directly, while jumping and gravity go through the Rigidbody. Grounded and ceiling state come
 * from CharacterRayCast through the asset.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterController : MonoBehaviour
    {
        [SerializeField] private CharacterActionsData characterActions;

        Rigidbody rigidbody;
        CapsuleCollider capsuleCollider;
        Animator animator;

        // Start is called before the first frame update
        void Start()
        {
            rigidbody = GetComponent<Rigidbody>();
            capsuleCollider = GetComponent<CapsuleCollider>();
            // The Animator is found in children, matching CharacterStateDodge, which finds the
            // Rigidbody in the animator's parents.
            animator = GetComponentInChildren<Animator>();
        }

        // Update is called once per frame
        void Update()
        {
            DodgeAnimation();
            Walk();
            Jump();
            JumpGravity();
            Crouch();
        }

        private void DodgeAnimation()
        {
            if (characterActions.Dodge)
            {
                // Only sets the bool; the dodge state clears it on exit.
                animator.SetBool(CharacterStateEnum.Dodge.ToString(), true);
            }
        }

        private void Walk()
        {
            // AxisValue yields +1, −1 or 0, so opposite keys cancel. The sum is not normalized, so
            // W with D has a length of about 1.41.
            Vector3 direction = transform.forward * AxisValue(characterActions.MoveForward, characterActions.MoveBack)
                + transform.right * AxisValue(characterActions.MoveRight, characterActions.MoveLeft);
            float speed = characterActions.Crouch ? characterActions.CrouchMoveSpeed : characterActions.MoveSpeed;
            if (!characterActions.IsGrounded)
            {
                // In the air the speed is scaled, for example 5 × 0.5 = 2.5.
                speed *= characterActions.JumpAirControl;
            }
            transform.position += direction * speed * Time.deltaTime;
        }

        private static float AxisValue(bool positive, bool negative)
        {
            return (positive ? 1 : 0) - (negative ? 1 : 0);
        }

        private void Jump()
        {
            // Requiring vertical velocity of zero or less keeps the count from resetting just
            // after takeoff, while the ground rays still hit.
            if (characterActions.IsGrounded && rigidbody.velocity.y <= 0)
            {
                characterActions.CurrentJumps = 0;
            }

            // Jump is a one-frame pulse, so each press adds one impulse until the count reaches
            // MaxJumps.
            if (characterActions.Jump && characterActions.CurrentJumps < characterActions.MaxJumps)
            {
                rigidbody.AddForce(Vector3.up * characterActions.JumpForce);
                characterActions.CurrentJumps++;
            }
        }

        private void JumpGravity()
        {
            // Falling adds gravity × (FallMultiplier − 1); with g = −9.81 and 2.5 that is about
            // −14.7 extra. Rising uses LowJumpMultiplier the same way, and at exactly zero nothing
            // is added.
            if (rigidbody.velocity.y < 0)
            {
                rigidbody.velocity += Vector3.up * Physics.gravity.y * (characterActions.FallMultiplier - 1) * Time.deltaTime;
            }
            else if (rigidbody.velocity.y > 0)
            {
                rigidbody.velocity += Vector3.up * Physics.gravity.y * (characterActions.LowJumpMultiplier - 1) * Time.deltaTime;
            }
        }

        private void Crouch()
        {
            if (characterActions.Crouch)
            {
                characterActions.ShrinkCapsuleCollider(capsuleCollider);
            }
            else if (!characterActions.IsCeiling)
            {
                // Standing size returns only when no ceiling ray hits, so releasing C under a low
                // ceiling keeps the crouched collider until the space is clear.
                characterActions.ResetCapsuleCollider(capsuleCollider);
            }
        }
    }
}
