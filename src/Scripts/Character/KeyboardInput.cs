/*
 * Converts keyboard state into the flags of the shared actions asset every frame: W, S, D and A
 * set the four movement flags, Space sets Jump, C sets Crouch and Left Shift sets Dodge. Every
 * flag is rewritten each frame, so none carries over from an earlier frame.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class KeyboardInput : MonoBehaviour
    {
        [SerializeField] CharacterActionsData actionsData;

        private void Update()
        {
            KeyBoardMovementInput();
            MovementActions();
        }

        private void MovementActions()
        {
            // Jump
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // GetKeyDown is true only on the frame the key goes down, so Jump and Dodge are
                // single-frame pulses and holding Space doesn't repeat jumps.
                actionsData.Jump = true;
            }
            else
            {
                actionsData.Jump = false;
            }

            // GetKey keeps Crouch set for as long as C is held.
            if (Input.GetKey(KeyCode.C))
            {
                actionsData.Crouch = true;
            }
            else
            {
                actionsData.Crouch = false;
            }

            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                actionsData.Dodge = true;
            }
            else
            {
                actionsData.Dodge = false;
            }
        }

        private void KeyBoardMovementInput()
        {
            if (Input.GetKey(KeyCode.W))
            {
                actionsData.MoveForward = true;
            }
            else
            {
                actionsData.MoveForward = false;
            }

            if (Input.GetKey(KeyCode.S))
            {
                actionsData.MoveBack = true;
            }
            else
            {
                actionsData.MoveBack = false;
            }

            if (Input.GetKey(KeyCode.D))
            {
                actionsData.MoveRight = true;
            }
            else
            {
                actionsData.MoveRight = false;
            }

            if (Input.GetKey(KeyCode.A))
            {
                actionsData.MoveLeft = true;
            }
            else
            {
                actionsData.MoveLeft = false;
            }

            // Holding both keys of a pair clears both flags, so the camera and dodge state see no
            // movement on that axis instead of two opposite directions.
            if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.S))
            {
                actionsData.MoveForward = false;
                actionsData.MoveBack = false;
            }

            if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.A))
            {
                actionsData.MoveLeft = false;
                actionsData.MoveRight = false;
            }
        }
    }
}
