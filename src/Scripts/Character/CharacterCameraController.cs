/*
 * Turns a camera pivot from mouse movement, and turns the player toward the camera's yaw while any
 * movement flag is set. Mouse deltas accumulate into yaw and pitch each frame. Pitch is clamped to
 * limits copied from the actions asset in Start, and the resulting angles are applied to the
 * target while this object keeps looking at it.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterCameraController : MonoBehaviour
    {
        [SerializeField] private CharacterActionsData characterActions;
        /// <summary>
        /// Pivot whose rotation is set from the mouse angles; this object looks at it every frame.
        /// </summary>
        public Transform target;
        public Transform player;
        /// <summary>
        /// Accumulated yaw and pitch in degrees, changed only by mouse input and never wrapped.
        /// </summary>
        private float mouseX, mouseY = 0;
        private float yAxisPosClamp, yAxisNegClamp, playerSpeedRotation;

        // Start is called before the first frame update
        void Start()
        {
            // The clamp limits and turn rate are copied once here, while RotationSpeed is read
            // fresh every frame.
            VariableAssignment();
        }

        private void VariableAssignment()
        {
            yAxisPosClamp = characterActions.CameraYAxisPositiveClamp;
            yAxisNegClamp = characterActions.CameraYAxisNegativeClamp;
            playerSpeedRotation = characterActions.PlayerSpeedRotation;
        }

        // Update is called once per frame
        void Update()
        {
            MouseXYGets();
            // Clamping the running total rather than the delta holds pitch in range; with limits
            // of −30 and 60, pitch stays inside them however far the mouse moves.
            mouseY = Mathf.Clamp(mouseY, yAxisNegClamp, yAxisPosClamp);
            CameraAndPlayerRotate();
        }

        private void CameraAndPlayerRotate()
        {
            //if all booleans are false
            if (characterActions.MoveForward == false && characterActions.MoveBack == false && characterActions.MoveRight == false &&
                characterActions.MoveLeft == false)
            {
                // The camera updates the same way whether or not the character moves, and only the
                // else branch also turns the player.
                transform.LookAt(target);
                target.rotation = Quaternion.Euler(mouseY, mouseX, 0);
            }
            //if any of the bools are true
            else
            {
                // The player turns on yaw only. Slerp covers playerSpeedRotation × deltaTime of
                // the remaining angle, for example 10 × 0.016 = 0.16 per frame, so the body eases
                // toward the view.
                transform.LookAt(target);
                target.rotation = Quaternion.Euler(mouseY, mouseX, 0);

                //the way you are looking
                Quaternion aimRotation = Quaternion.Euler(0, mouseX, 0);
                //the player's rotation.
                player.rotation = Quaternion.Slerp(player.rotation, aimRotation, playerSpeedRotation * Time.deltaTime);
            }
        }

        private void MouseXYGets()
        {
            mouseX += Input.GetAxis("Mouse X") * characterActions.RotationSpeed;
            // Subtracting Mouse Y lowers the pitch angle when the mouse moves up, which tilts the
            // view up because positive X rotation looks down in Unity.
            mouseY -= Input.GetAxis("Mouse Y") * characterActions.RotationSpeed;
        }
    }
}
