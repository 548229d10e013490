using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ProjectAsteroid.Host
{
    // Unity's part: the scene, the inspector's fields and the player loop.
    public class Scene
    {
        /// <summary>
        /// Floor and Ceiling go on this layer, and the ray caster is handed the mask 1 &lt;&lt; 8 =
        /// 256; a raycast under that mask can hit only these boxes, not the player's capsule on
        /// layer 0.
        /// </summary>
        public const int GroundLayer = 8;
        /// <summary>
        /// Used both as Time.deltaTime and as the Animator and physics step, so 50 input lines make
        /// one second.
        /// </summary>
        public const float FrameTime = 0.02f;
        private static readonly string[] Flags = { "MoveForward", "MoveBack", "MoveRight", "MoveLeft", "Jump", "Crouch", "Dodge" };

        public readonly CharacterActionsData Actions = ScriptableObject.CreateInstance<CharacterActionsData>();
        public readonly GameObject Floor, Ceiling, Player, Model, Target, Camera, Prop;
        /// <summary>
        /// Only these objects get Send's messages, in this order; within Player, the scripts hear
        /// them in the order they were added.
        /// </summary>
        private readonly GameObject[] objects;

        public Scene()
        {
            // The scene list is static; without this, each new Scene, one per test, would raycast
            // against and simulate the last one's objects too.
            GameObject.ClearScene();
            // Empties the previous-frame keys for the first Run, so a key held at the end of an
            // earlier Scene counts as a new press.
            Input.SetFrame(new KeyCode[0], 0, 0);
            SetSettings();
            Floor = Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));
            // Spans y 1.8 to 2.3 and z 1.5 to 2.5: below a standing capsule's top at 2, above a
            // crouched one's at 1.
            Ceiling = Box("Ceiling", new Vector3(0, 2.05f, 2), new Vector3(4, 0.5f, 1));
            Player = new GameObject("Player") { tag = "Player" };
            CapsuleCollider capsule = Player.AddComponent<CapsuleCollider>();
            Actions.ResetCapsuleCollider(capsule);
            Player.AddComponent<Rigidbody>();
            // A name that is not a private field of the script throws here, before any Awake.
            Inspect(Player.AddComponent<KeyboardInput>(), ("actionsData", Actions));
            Inspect(Player.AddComponent<CharacterRayCast>(), ("raycastEdgeSphere", new GameObject("ProbeSphere")),
                ("layerMaskGround", (LayerMask)(1 << GroundLayer)), ("characterActions", Actions));
            Inspect(Player.AddComponent<CharacterController>(), ("characterActions", Actions));
            Model = Child("Model", Player, new Vector3(0, 0, 0));
            // The "Dodge" bool starts this state; it lasts 0.3 s, which is 15 frames.
            Model.AddComponent<Animator>().AddState(CharacterStateEnum.Dodge.ToString(), 0.3f,
                Inspect(ScriptableObject.CreateInstance<CharacterStateDodge>(), ("characterActions", Actions)));
            Target = Child("CameraTarget", Player, new Vector3(0, 1.6f, 0));
            // Child sets world positions, so the camera sits at world y 2.1, only 0.5 above the
            // target.
            Camera = Child("Camera", Target, new Vector3(0, 2.1f, -4));
            CharacterCameraController cameraController = Inspect(Camera.AddComponent<CharacterCameraController>(), ("characterActions", Actions));
            cameraController.target = Target.transform;
            cameraController.player = Player.transform;
            Prop = new GameObject("Prop");
            Prop.transform.position = new Vector3(3, 1, 3);
            Prop.AddComponent<Rotato>();
            objects = new[] { Player, Model, Target, Camera, Prop };
            Send("Awake");
            Send("Start");
        }

        public int Frame { get; private set; }

        private void SetSettings()
        {
            Actions.MoveSpeed = 4;
            Actions.CrouchMoveSpeed = 2;
            Actions.JumpForce = 300;
            Actions.JumpAirControl = 0.5f;
            Actions.LowJumpMultiplier = 2;
            Actions.FallMultiplier = 2.5f;
            Actions.MaxJumps = 2;
            Actions.DodgeForce = 200;
            Actions.RotationSpeed = 2;
            Actions.CameraYAxisNegativeClamp = -30;
            Actions.CameraYAxisPositiveClamp = 60;
            Actions.PlayerSpeedRotation = 10;
            Actions.GroundDistance = 0.3f;
            Actions.CeilingDistance = 0.5f;
            Actions.CapsuleResetCenter = 1;
            Actions.CapsuleResetHeight = 2;
            Actions.CapsuleShrinkCenter = 0.5f;
            Actions.CapsuleShrinkHeight = 1;
        }

        // One frame: words are the keys held, "mouse=DX,DY" and "gizmos" (the editor's OnDrawGizmos).
        public string Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string mouse = words.FirstOrDefault(word => word.StartsWith("mouse="));
            // No mouse word gives zero motion; a mouse word without a comma fails on axes[1].
            float[] axes = mouse == null ? new float[2] : mouse.Substring(6).Split(',').Select(float.Parse).ToArray();
            Time.deltaTime = FrameTime;
            // Any other word that is not a KeyCode name makes Enum.Parse throw.
            Input.SetFrame(words.Where(word => word != mouse && word != "gizmos").Select(Enum.Parse<KeyCode>), axes[0], axes[1]);
            // Scripts update before the Animator reads their bools and before physics applies
            // their forces, all in this same frame.
            Send("Update");
            if (words.Contains("gizmos"))
            {
                Send("OnDrawGizmos");
            }
            Model.GetComponent<Animator>().Update(FrameTime);
            Physics.Simulate(FrameTime);
            Frame++;
            return Describe();
        }

        public string Describe()
        {
            string flags = string.Join(",", Flags.Where(flag => (bool)typeof(CharacterActionsData).GetProperty(flag).GetValue(Actions)));
            return $"frame {Frame} pos {Player.transform.position} facing {Yaw(Player.transform.forward):F1} "
                + $"vel {Player.GetComponent<Rigidbody>().velocity} flags [{flags}] grounded {Actions.IsGrounded} "
                + $"ceiling {Actions.IsCeiling} height {Player.GetComponent<CapsuleCollider>().height:F2} "
                + $"dodge {Model.GetComponent<Animator>().GetBool(CharacterStateEnum.Dodge.ToString())} "
                + $"pitch {Pitch(Target.transform.forward):F1} yaw {Yaw(Target.transform.forward):F1} prop {PropAngle():F1}";
        }

        public static float Yaw(Vector3 forward) => MathF.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;

        /// <summary>
        /// Positive when looking down: forward.y = −0.5 gives 30.
        /// </summary>
        public static float Pitch(Vector3 forward) => -MathF.Asin(forward.y) * Mathf.Rad2Deg;

        public float PropAngle() => MathF.Atan2(Prop.transform.right.y, Prop.transform.right.x) * Mathf.Rad2Deg;

        private void Send(string message)
        {
            foreach (GameObject sceneObject in objects)
            {
                sceneObject.SendMessage(message);
            }
        }

        private static GameObject Box(string name, Vector3 center, Vector3 size)
        {
            GameObject box = new GameObject(name) { layer = GroundLayer };
            box.transform.position = center;
            box.AddComponent<BoxCollider>().size = size;
            return box;
        }

        private static GameObject Child(string name, GameObject parent, Vector3 position)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            child.transform.position = position;
            return child;
        }

        // As Unity's inspector fills [SerializeField] fields.
        private static T Inspect<T>(T target, params (string Field, object Value)[] fields)
        {
            foreach ((string field, object value) in fields)
            {
                typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
            }
            return target;
        }
    }
}
