using System.Collections.Generic;
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterRayCast : MonoBehaviour
    {
        [SerializeField] GameObject raycastEdgeSphere;
        [SerializeField] LayerMask layerMaskGround;
        [SerializeField] CharacterActionsData characterActions;
        
        CapsuleCollider CapsuleCollider;

        float front, back, left, right, bottom, top;
        float groundDistance, ceilingDistance;

        public List<GameObject> bottomSpheres = new List<GameObject>();
        public List<GameObject> topSpheres = new List<GameObject>();

        private void Awake()
        {
            GetColliderPositions();

            GameObject bottomFront, bottomBack, bottomLeft, bottomRight;
            AddingSpheresBottom(out bottomFront, out bottomBack, out bottomLeft, out bottomRight);

            GameObject topFront, topBack, topLeft, topRight;
            AddingSpheresTop(out topFront, out topBack, out topLeft, out topRight);

            SetSpheresToBottom(bottomFront, bottomBack, bottomLeft, bottomRight);
            SetSpheresToTop(topFront, topBack, topLeft, topRight);

            BottomList(bottomFront, bottomBack, bottomLeft, bottomRight);
            TopList(topFront, topBack, topLeft, topRight);

            float bottomBackFront, bottomLeftRight;
            BottomSpheresMagnitude(bottomFront, bottomBack, bottomLeft, bottomRight, out bottomBackFront, out bottomLeftRight);

            float topLeftRight = TopSphereMagnitude(topLeft, topRight);

            GenerateSpheresBottom(bottomBack, bottomLeft, bottomBackFront, bottomLeftRight);
            GenerateSpheresTop(topLeft, topLeftRight);

            AssignRayDistances();
        }

        private void GenerateSpheresTop(GameObject topLeft, float topLeftRight)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector3 sphere3Postion = topLeft.transform.position + Vector3.right * topLeftRight * i;
                GameObject edgeSphere3 = CreateEdgeSphere(sphere3Postion);
                edgeSphere3.transform.parent = transform;
                topSpheres.Add(edgeSphere3);
            }
        }

        private void GenerateSpheresBottom(GameObject bottomBack, GameObject bottomLeft, float bottomBackFront, float bottomLeftRight)
        {
            for (int i = 0; i < 6; i++)
            {
                Vector3 sphere3Postion = bottomBack.transform.position + Vector3.forward * bottomBackFront * i;
                Vector3 sphere4Postion = bottomLeft.transform.position + Vector3.right * bottomLeftRight * i;
                GameObject edgeSphere3 = CreateEdgeSphere(sphere3Postion);
                GameObject edgeSphere4 = CreateEdgeSphere(sphere4Postion);
                edgeSphere3.transform.parent = transform;
                edgeSphere4.transform.parent = transform;
                bottomSpheres.Add(edgeSphere3);
                bottomSpheres.Add(edgeSphere4);
            }
        }

        private static float TopSphereMagnitude(GameObject topLeft, GameObject topRight)
        {
            return (topLeft.transform.position - topRight.transform.position).magnitude / 4;
        }

        private static void BottomSpheresMagnitude(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight, out float bottomBackFront, out float bottomLeftRight)
        {
            bottomBackFront = (bottomFront.transform.position - bottomBack.transform.position).magnitude / 6;
            bottomLeftRight = (bottomLeft.transform.position - bottomRight.transform.position).magnitude / 6;
        }

        private void TopList(GameObject topFront, GameObject topBack, GameObject topLeft, GameObject topRight)
        {
            topSpheres.Add(topFront);
            topSpheres.Add(topBack);
            topSpheres.Add(topLeft);
            topSpheres.Add(topRight);
        }

        private void BottomList(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight)
        {
            bottomSpheres.Add(bottomFront);
            bottomSpheres.Add(bottomBack);
            bottomSpheres.Add(bottomLeft);
            bottomSpheres.Add(bottomRight);
        }

        private void SetSpheresToTop(GameObject topFront, GameObject topBack, GameObject topLeft, GameObject topRight)
        {
            topFront.transform.parent = transform;
            topBack.transform.parent = transform;
            topLeft.transform.parent = transform;
            topRight.transform.parent = transform;
        }

        private void SetSpheresToBottom(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight)
        {
            bottomFront.transform.parent = transform;
            bottomBack.transform.parent = transform;
            bottomLeft.transform.parent = transform;
            bottomRight.transform.parent = transform;
        }

        private void AddingSpheresTop(out GameObject topFront, out GameObject topBack, out GameObject topLeft, out GameObject topRight)
        {
            topFront = CreateEdgeSphere(new Vector3(transform.position.x, top - 0.38f, front));
            topBack = CreateEdgeSphere(new Vector3(transform.position.x, top - 0.38f, back));
            topLeft = CreateEdgeSphere(new Vector3(left, top - 0.38f, transform.position.z));
            topRight = CreateEdgeSphere(new Vector3(right, top - 0.38f, transform.position.z));
        }

        private void AddingSpheresBottom(out GameObject bottomFront, out GameObject bottomBack, out GameObject bottomLeft, out GameObject bottomRight)
        {
            bottomFront = CreateEdgeSphere(new Vector3(transform.position.x, bottom + 0.1f, front));
            bottomBack = CreateEdgeSphere(new Vector3(transform.position.x, bottom + 0.1f, back));
            bottomLeft = CreateEdgeSphere(new Vector3(left, bottom + 0.1f, transform.position.z));
            bottomRight = CreateEdgeSphere(new Vector3(right, bottom + 0.1f, transform.position.z));
        }

        private void GetColliderPositions()
        {
            CapsuleCollider = GetComponent<CapsuleCollider>();
            front = CapsuleCollider.bounds.center.z + CapsuleCollider.bounds.extents.z;
            back = CapsuleCollider.bounds.center.z - CapsuleCollider.bounds.extents.z;
            left = CapsuleCollider.bounds.center.x - CapsuleCollider.bounds.extents.x;
            right = CapsuleCollider.bounds.center.x + CapsuleCollider.bounds.extents.x;
            bottom = CapsuleCollider.bounds.center.y - CapsuleCollider.bounds.extents.y;
            top = CapsuleCollider.bounds.center.y + CapsuleCollider.bounds.extents.y;
        }

        private void AssignRayDistances()
        {
            groundDistance = characterActions.GroundDistance;
            ceilingDistance = characterActions.CeilingDistance;
        }

        void Update()
        {
            characterActions.IsGrounded = IsGrounded();
            characterActions.IsCeiling = IsCeiling();
        }

        void OnDrawGizmos()
        {
            foreach (GameObject bottomSphere in bottomSpheres)
            {
                RaycastHit hit;
                if (Physics.Raycast(bottomSphere.transform.position, Vector3.down, out hit, groundDistance))
                {
                    Debug.DrawRay(bottomSphere.transform.position, Vector3.down * groundDistance, Color.red);
                }
                else
                {
                    Debug.DrawRay(bottomSphere.transform.position, Vector3.down * groundDistance, Color.green);
                }
            }

            foreach (GameObject topSphere in topSpheres)
            {
                RaycastHit hit;
                if (Physics.Raycast(topSphere.transform.position, Vector3.up, out hit, ceilingDistance))
                {
                    Debug.DrawRay(topSphere.transform.position, Vector3.up * ceilingDistance, Color.red);
                }
                else
                {
                    Debug.DrawRay(topSphere.transform.position, Vector3.up * ceilingDistance, Color.green);
                }
            }
        }

        public bool IsGrounded()
        {
            foreach (GameObject bottomSphere in bottomSpheres)
            {
                RaycastHit hit;
                if (Physics.Raycast(bottomSphere.transform.position, Vector3.down, out hit, groundDistance, layerMaskGround))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsCeiling()
        {
            foreach (GameObject topSphere in topSpheres)
            {
                RaycastHit hit;
                if (Physics.Raycast(topSphere.transform.position, Vector3.up, out hit, ceilingDistance, layerMaskGround))
                {
                    return true;
                }
            }
            return false;
        }

        public GameObject CreateEdgeSphere(Vector3 spherePostion)
        {
            GameObject edgeSphere = Instantiate(raycastEdgeSphere, spherePostion, Quaternion.identity);
            return edgeSphere;
        }
    }
}
