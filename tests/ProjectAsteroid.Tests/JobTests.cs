/*
 * Each test gets a fresh Scene, because xUnit builds the class anew for each test. The test drives
 * it with Run lines, then checks CharacterActionsData, the stub components or Scene's angle
 * helpers. Expected numbers come from Scene's settings and its 0.02 s frame, and the comments give
 * the arithmetic.
 */
using System;
using System.IO;
using System.Linq;
using ProjectAsteroid.Host;
using UnityEngine;
using Xunit;

// The engine's scene, input and time are one per process, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProjectAsteroid.Tests
{
    public class JobTests
    {
        private readonly Scene scene = new Scene();

        private Vector3 Velocity => scene.Player.GetComponent<Rigidbody>().velocity;

        private void RunFrames(int count, string line)
        {
            for (int i = 0; i < count; i++)
            {
                scene.Run(line);
            }
        }

        [Fact]
        public void KeysSetTheMoveFlagsAndOppositeKeysCancel()
        {
            scene.Run("W D");
            Assert.True(scene.Actions.MoveForward && scene.Actions.MoveRight);
            Assert.False(scene.Actions.MoveBack || scene.Actions.MoveLeft);
            scene.Run("W S D A");
            Assert.False(scene.Actions.MoveForward || scene.Actions.MoveBack || scene.Actions.MoveRight || scene.Actions.MoveLeft);
        }

        [Fact]
        public void JumpAndDodgeHoldForTheFirstFrameOnlyWhileCrouchHolds()
        {
            // Repeating the line holds the keys without a new press: Jump and Dodge are expected
            // false, Crouch still true.
            scene.Run("Space LeftShift C");
            Assert.True(scene.Actions.Jump && scene.Actions.Dodge && scene.Actions.Crouch);
            scene.Run("Space LeftShift C");
            Assert.False(scene.Actions.Jump || scene.Actions.Dodge);
            Assert.True(scene.Actions.Crouch);
        }

        [Fact]
        public void MouseTurnsTheTargetAndTheCameraLooksAtIt()
        {
            scene.Run("mouse=10,-5");
            // RotationSpeed is 2: mouse x 10 is expected as yaw 20, and mouse y −5 as pitch 10,
            // looking down.
            Assert.Equal(20, Scene.Yaw(scene.Target.transform.forward), 2);
            Assert.Equal(10, Scene.Pitch(scene.Target.transform.forward), 2);
            Vector3 toTarget = (scene.Target.transform.position - scene.Camera.transform.position).normalized;
            Assert.Equal(0, (scene.Camera.transform.forward - toTarget).magnitude, 3);
        }

        [Fact]
        public void PitchStaysWithinTheClamps()
        {
            scene.Run("mouse=0,-100");
            // −100 × 2 is capped at the positive clamp 60; two frames of +100 reach the negative
            // clamp −30.
            Assert.Equal(60, Scene.Pitch(scene.Target.transform.forward), 2);
            RunFrames(2, "mouse=0,100");
            Assert.Equal(-30, Scene.Pitch(scene.Target.transform.forward), 2);
        }

        [Fact]
        public void PlayerTurnsTowardTheAimOnlyWhileMoving()
        {
            scene.Run("mouse=45,0");
            // Mouse 45 aims at yaw 90, yet without a move key the player keeps facing 0.
            Assert.Equal(0, Scene.Yaw(scene.Player.transform.forward), 2);
            scene.Run("W");
            // One frame of W turns it only part of the 90.
            Assert.InRange(Scene.Yaw(scene.Player.transform.forward), 10, 30);
        }

        [Fact]
        public void ProbesFollowThePlayerToTheGroundAndUnderTheCeiling()
        {
            scene.Run("");
            Assert.True(scene.Actions.IsGrounded);
            Assert.False(scene.Actions.IsCeiling);
            // Inside the ceiling's span of x −2 to 2 and z 1.5 to 2.5.
            scene.Player.transform.position = new Vector3(0, 0, 2);
            scene.Run("");
            Assert.True(scene.Actions.IsGrounded && scene.Actions.IsCeiling);
            // Outside that span, so a ray straight up from the player's centre would miss the
            // ceiling.
            scene.Player.transform.position = new Vector3(0, 0, 1.2f);
            scene.Run("");
            Assert.True(scene.Actions.IsCeiling);
            // One unit above the floor, beyond the 0.3 ground distance, and clear of the ceiling.
            scene.Player.transform.position = new Vector3(0, 1, 8);
            scene.Run("");
            Assert.False(scene.Actions.IsGrounded || scene.Actions.IsCeiling);
        }

        [Fact]
        public void ProbesSeeOnlyTheGroundLayer()
        {
            scene.Floor.layer = 0;
            scene.Run("");
            Assert.False(scene.Actions.IsGrounded);
        }

        [Fact]
        public void GizmosDrawHittingRaysRedAndMissingRaysGreen()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // The stub's Debug.DrawRay writes to the console, so swapping Console.Out captures
            // each ray as a line.
            Console.SetOut(output);
            scene.Run("gizmos");
            Console.SetOut(console);
            string[] rays = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
            // The directions are GroundDistance 0.3 down and CeilingDistance 0.5 up: all 16 ground
            // rays hit the floor and all 8 ceiling rays miss.
            Assert.Equal(16, rays.Count(ray => ray.Contains("(0.00, -0.30, 0.00)") && ray.EndsWith(Color.red.ToString())));
            Assert.Equal(8, rays.Count(ray => ray.Contains("(0.00, 0.50, 0.00)") && ray.EndsWith(Color.green.ToString())));
        }

        [Fact]
        public void LeftShiftStartsTheDodgeThatPushesAlongTheHeldDirectionAndClearsItsBool()
        {
            Animator animator = scene.Model.GetComponent<Animator>();
            scene.Run("W");
            scene.Run("W LeftShift");
            Assert.True(animator.GetBool("Dodge"));
            // Four frames into the dodge; 20 more frames pass its 15-frame length.
            RunFrames(4, "W");
            Assert.InRange(Velocity.z, 11, 12);
            RunFrames(20, "W");
            Assert.False(animator.GetBool("Dodge"));
            float before = Velocity.z;
            scene.Run("W LeftShift");
            RunFrames(4, "W");
            // A second dodge adds the same rise on top of the speed before it.
            Assert.InRange(Velocity.z - before, 11, 12);
        }

        [Fact]
        public void WalkMovesAlongTheFacingAtMoveSpeed()
        {
            // Starts facing yaw 90, along +x; mouse 45 × RotationSpeed 2 also gives 90.
            scene.Player.transform.rotation = Quaternion.Euler(0, 90, 0);
            scene.Run("mouse=45,0");
            RunFrames(10, "W");
            RunFrames(5, "D");
            // 10 frames × 4 × 0.02 = 0.8 along +x; 5 frames of D give 0.4 to the right of that
            // facing, which is −z.
            Assert.Equal(new Vector3(0.8f, 0, -0.4f).ToString(), scene.Player.transform.position.ToString());
        }

        [Fact]
        public void OppositeKeysGiveNoMove()
        {
            RunFrames(5, "W S D A");
            Assert.Equal(0, scene.Player.transform.position.magnitude, 4);
        }

        [Fact]
        public void CrouchAndAirSlowTheWalk()
        {
            scene.Run("C W");
            // Crouch speed 2 × 0.02 = 0.04.
            Assert.Equal(0.04f, scene.Player.transform.position.z, 4);
            scene.Run("Space");
            scene.Run("");
            scene.Run("W");
            Assert.False(scene.Actions.IsGrounded);
            // The airborne frame adds 4 × JumpAirControl 0.5 × 0.02 = 0.04.
            Assert.Equal(0.08f, scene.Player.transform.position.z, 4);
        }

        [Fact]
        public void JumpPushesUpCountsAndLandsBackToNoJumps()
        {
            scene.Run("Space");
            Assert.Equal(1, scene.Actions.CurrentJumps);
            // 300 over mass 1 for a 0.02 s step gives 6, less one gravity step of 0.196.
            Assert.Equal(6 - 9.81f * Scene.FrameTime, Velocity.y, 3);
            RunFrames(60, "");
            // Back on the floor's top at y 0 after 1.2 s.
            Assert.Equal(0, scene.Player.transform.position.y, 3);
            Assert.Equal(0, scene.Actions.CurrentJumps);
        }

        [Fact]
        public void RisingAndFallingArePulledHarderByTheirMultipliers()
        {
            scene.Run("Space");
            float rising = Velocity.y;
            scene.Run("");
            // Rising with Space released, one frame takes LowJumpMultiplier 2 × 9.81 × 0.02 ≈ 0.39
            // in all.
            Assert.Equal(-2 * 9.81f * Scene.FrameTime, Velocity.y - rising, 2);
            RunFrames(20, "");
            float falling = Velocity.y;
            scene.Run("");
            // When falling, the drop is FallMultiplier 2.5 times that step, about 0.49.
            Assert.Equal(-2.5f * 9.81f * Scene.FrameTime, Velocity.y - falling, 2);
        }

        [Fact]
        public void AThirdJumpInTheAirDoesNothingUntilLanding()
        {
            scene.Run("Space");
            scene.Run("");
            scene.Run("Space");
            scene.Run("");
            float before = Velocity.y;
            scene.Run("Space");
            // MaxJumps is 2: the third press counts nothing and adds no lift.
            Assert.Equal(2, scene.Actions.CurrentJumps);
            Assert.True(Velocity.y < before);
            // Landing resets the count, so the next press is jump 1.
            RunFrames(80, "");
            scene.Run("Space");
            Assert.Equal(1, scene.Actions.CurrentJumps);
            Assert.True(Velocity.y > 0);
        }

        [Fact]
        public void CrouchShrinksTheCapsuleAndReleaseResetsIt()
        {
            CapsuleCollider capsule = scene.Player.GetComponent<CapsuleCollider>();
            scene.Run("C");
            // CapsuleShrinkHeight 1 and CapsuleShrinkCenter 0.5; release restores 2 and 1.
            Assert.Equal((1, 0.5f), (capsule.height, capsule.center.y));
            scene.Run("");
            Assert.Equal((2, 1), (capsule.height, capsule.center.y));
        }

        [Fact]
        public void UnderTheCeilingTheCapsuleStaysShrunkUntilPastIt()
        {
            CapsuleCollider capsule = scene.Player.GetComponent<CapsuleCollider>();
            // 40 frames at 0.04 reach z 1.6, under the ceiling.
            RunFrames(40, "C W");
            scene.Run("W");
            Assert.True(scene.Actions.IsCeiling);
            Assert.Equal(1, capsule.height);
            RunFrames(20, "W");
            Assert.False(scene.Actions.IsCeiling);
            Assert.Equal(2, capsule.height);
        }

        [Fact]
        public void PropTurnsThirtyDegreesASecondAboutItsZAxis()
        {
            RunFrames(50, "");
            // 50 frames of 0.02 s are one second.
            Assert.Equal(30, scene.PropAngle(), 2);
        }
    }
}
