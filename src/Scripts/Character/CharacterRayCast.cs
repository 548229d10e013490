/*
 * Builds probe objects around the character's capsule in Awake and casts short vertical rays from
 * them every frame to set IsGrounded and IsCeiling in the shared actions asset. Awake works in
 * order. It reads the collider's world bounds, places four edge probes at the bottom and four at
 * the top, then parents and lists them. It measures the spans between the edge probes, fills
 * evenly spaced probes between them and finally copies the ray lengths. Probes are instances of
 * the raycastEdgeSphere prefab parented to this object, so they move and turn with it. Gizmo
 * drawing repeats the casts and colors each ray red on a hit and green otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterRayCast : MonoBehaviour
    {
        /// <summary>
        /// Prefab instantiated at every probe point; the casts use only each instance's position.
        /// </summary>
        [SerializeField] GameObject raycastEdgeSphere;
        /// <summary>
        /// Both the ground and ceiling checks use this mask.
        /// </summary>
        [SerializeField] LayerMask layerMaskGround;
        [SerializeField] CharacterActionsData characterActions;
        
        CapsuleCollider capsuleCollider;

        /// <summary>
        /// World-space edges of the capsule's bounding box as they were in Awake.
        /// </summary>
        float front, back, left, right, bottom, top;
        float groundDistance, ceilingDistance;

        /// <summary>
        /// After Awake these hold 16 bottom probes (4 edges plus 12 generated) and 8 top probes (4
        /// plus 4).
        /// </summary>
        public List<GameObject> bottomSpheres = new List<GameObject>();
        public List<GameObject> topSpheres = new List<GameObject>();

        private void Awake()
        {
            // Must run first, because every probe position is computed from these edges.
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
            // Spans are measured between the edge probes already placed, so this step must follow
            // their creation.
            BottomSpheresMagnitude(bottomFront, bottomBack, bottomLeft, bottomRight, out bottomBackFront, out bottomLeftRight);

            float topLeftRight = TopSphereMagnitude(topLeft, topRight);

            GenerateSpheresBottom(bottomBack, bottomLeft, bottomBackFront, bottomLeftRight);
            GenerateSpheresTop(topLeft, topLeftRight);

            // Ray lengths are copied here once.
            AssignRayDistances();
        }

        private void GenerateSpheresTop(GameObject topLeft, float topLeftRight)
        {
            // Places four probes from the left edge toward +X at quarter-span steps; i = 0 sits on
            // topLeft, i = 3 sits at three quarters, and topRight covers the end. Top probes
            // spread only along X.
            for (int i = 0; i < 4; i++)
            {
                Vector3 spherePosition = topLeft.transform.position + Vector3.right * topLeftRight * i;
                GameObject edgeSphere = CreateEdgeSphere(spherePosition);
                edgeSphere.transform.parent = transform;
                topSpheres.Add(edgeSphere);
            }
        }

        private void GenerateSpheresBottom(GameObject bottomBack, GameObject bottomLeft, float bottomBackFront, float bottomLeftRight)
        {
            // Takes six steps per axis at a sixth of the span. With a depth of 0.6, the
            // back-to-front probes sit at back +0, +0.1 … +0.5, and bottomFront covers the front
            // edge. Index 0 repeats the back and left edge probes' positions.
            for (int i = 0; i < 6; i++)
            {
                // Steps follow world forward and right, not the character's axes; parenting
                // carries the probes along after that.
                Vector3 backFrontSpherePosition = bottomBack.transform.position + Vector3.forward * bottomBackFront * i;
                Vector3 leftRightSpherePosition = bottomLeft.transform.position + Vector3.right * bottomLeftRight * i;
                GameObject backFrontSphere = CreateEdgeSphere(backFrontSpherePosition);
                GameObject leftRightSphere = CreateEdgeSphere(leftRightSpherePosition);
                backFrontSphere.transform.parent = transform;
                leftRightSphere.transform.parent = transform;
                bottomSpheres.Add(backFrontSphere);
                bottomSpheres.Add(leftRightSphere);
            }
        }

        private static float TopSphereMagnitude(GameObject topLeft, GameObject topRight)
        {
            // Divides by 4 to match the four steps in GenerateSpheresTop.
            return (topLeft.transform.position - topRight.transform.position).magnitude / 4;
        }

        private static void BottomSpheresMagnitude(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight, out float bottomBackFront, out float bottomLeftRight)
        {
            // Divides by 6 to match the six steps in GenerateSpheresBottom.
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
            // Top probes sit 0.38 below the bounds top, so CeilingDistance must exceed 0.38 to
            // reach past it; 0.5 reaches 0.12 above. Shrinking the collider doesn't move them, so
            // they keep testing at the height measured in Awake.
            topFront = CreateEdgeSphere(new Vector3(transform.position.x, top - 0.38f, front));
            topBack = CreateEdgeSphere(new Vector3(transform.position.x, top - 0.38f, back));
            topLeft = CreateEdgeSphere(new Vector3(left, top - 0.38f, transform.position.z));
            topRight = CreateEdgeSphere(new Vector3(right, top - 0.38f, transform.position.z));
        }

        private void AddingSpheresBottom(out GameObject bottomFront, out GameObject bottomBack, out GameObject bottomLeft, out GameObject bottomRight)
        {
            // Bottom probes start 0.1 above the bounds bottom, so GroundDistance must exceed 0.1
            // to reach below the feet; 0.15 reaches 0.05 under them.
            bottomFront = CreateEdgeSphere(new Vector3(transform.position.x, bottom + 0.1f, front));
            bottomBack = CreateEdgeSphere(new Vector3(transform.position.x, bottom + 0.1f, back));
            bottomLeft = CreateEdgeSphere(new Vector3(left, bottom + 0.1f, transform.position.z));
            bottomRight = CreateEdgeSphere(new Vector3(right, bottom + 0.1f, transform.position.z));
        }

        private void GetColliderPositions()
        {
            capsuleCollider = GetComponent<CapsuleCollider>();
            // Bounds form a world axis-aligned box, so a character rotated at Awake yields the
            // box's edges rather than the capsule's own.
            front = capsuleCollider.bounds.center.z + capsuleCollider.bounds.extents.z;
            back = capsuleCollider.bounds.center.z - capsuleCollider.bounds.extents.z;
            left = capsuleCollider.bounds.center.x - capsuleCollider.bounds.extents.x;
            right = capsuleCollider.bounds.center.x + capsuleCollider.bounds.extents.x;
            bottom = capsuleCollider.bounds.center.y - capsuleCollider.bounds.extents.y;
            top = capsuleCollider.bounds.center.y + capsuleCollider.bounds.extents.y;
        }

        private void AssignRayDistances()
        {
            groundDistance = characterActions.GroundDistance;
            ceilingDistance = characterActions.CeilingDistance;
        }

        void Update()
        {
            // Overwrites the asset every frame; other scripts read these flags rather than calling
            // the methods.
            characterActions.IsGrounded = IsGrounded();
            characterActions.IsCeiling = IsCeiling();
        }

        void OnDrawGizmos()
        {
            foreach (GameObject bottomSphere in bottomSpheres)
            {
                RaycastHit hit;
                // These casts omit layerMaskGround, so a red ray can mark a hit on a layer that
                // IsGrounded ignores.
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
                // The first probe whose ray hits within groundDistance returns true, and an empty
                // list gives false.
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
                // Same search as IsGrounded, but upward with ceilingDistance on the same mask.
                if (Physics.Raycast(topSphere.transform.position, Vector3.up, out hit, ceilingDistance, layerMaskGround))
                {
                    return true;
                }
            }
            return false;
        }

        public GameObject CreateEdgeSphere(Vector3 spherePosition)
        {
            // Created unparented with identity rotation; callers parent each instance.
            return Instantiate(raycastEdgeSphere, spherePosition, Quaternion.identity);
        }
    }
}
