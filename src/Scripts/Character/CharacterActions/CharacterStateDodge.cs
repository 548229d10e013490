using System.Runtime.CompilerServices;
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
            player = GameObject.FindWithTag("Player").GetComponent<Transform>();
            rigidbody = animator.GetComponentInParent<Rigidbody>();
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (characterActions.MoveForward)
            {
                Vector3 dodgeDirectionYZero = player.GetComponent<Transform>().transform.forward;

                if (dodgeActionTimer > 0)
                {
                    rigidbody.AddForce(dodgeDirectionYZero * dodgeForce);
                    dodgeActionTimer -= Time.deltaTime;
                }
            }

            if (characterActions.MoveBack)
            {
                Vector3 dodgeDirectionYZero2 = player.GetComponent<Transform>().transform.forward;

                if (dodgeActionTimer > 0)
                {
                    rigidbody.AddForce(-dodgeDirectionYZero2 * dodgeForce);
                    dodgeActionTimer -= Time.deltaTime;
                }
            }

            if (characterActions.MoveLeft)
            {
                Vector3 dodgeDirectionYZero3 = player.GetComponent<Transform>().transform.right;

                if (dodgeActionTimer > 0)
                {
                    rigidbody.AddForce(-dodgeDirectionYZero3 * dodgeForce);
                    dodgeActionTimer -= Time.deltaTime;
                }
            }

            if (characterActions.MoveRight)
            {
                Vector3 dodgeDirectionYZero4 = player.GetComponent<Transform>().transform.right;

                if (dodgeActionTimer > 0)
                {
                    rigidbody.AddForce(dodgeDirectionYZero4 * dodgeForce);
                    dodgeActionTimer -= Time.deltaTime;
                }
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetBool(CharacterStateEnum.Dodge.ToString(), false);
            dodgeActionTimer = 0.05f;
        }
        float dodgeActionTimer = 0.05f;
    }
}
