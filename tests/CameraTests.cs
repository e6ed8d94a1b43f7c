/*
 * Tests PrototypeCamera by building a camera object around a target, pressing keys or moving mouse
 * axes through Input, and stepping frames with EngineLoop. Each test begins with EngineLoop.Reset
 * and a first 0.02 s step so Start runs before any input is given. Positions are checked with a
 * distance tolerance and angles after mapping to a signed range.
 */
using UnityEngine;
using Xunit;

namespace AIDesigner.Tests
{
    public class CameraTests
    {
        /// <summary>
        /// The Camera component is added before PrototypeCamera; target may be null, as in the
        /// free-look test.
        /// </summary>
        static PrototypeCamera NewCamera(Transform target, Vector3 at)
        {
            var go = new GameObject("Main Camera");
            go.AddComponent<Camera>();
            go.transform.position = at;
            var cam = go.AddComponent<PrototypeCamera>();
            cam.target = target;
            return cam;
        }

        /// <summary>
        /// Maps eulerAngles from 0..360 to -180..180, for example 350 becomes -10, so small
        /// downward or upward tilts compare against thresholds near zero.
        /// </summary>
        static float Signed(float angle) => angle > 180f ? angle - 360f : angle;

        /// <summary>
        /// Passes when the length of the difference is under tol, 0.05 by default, so small float
        /// drift does not fail the check.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual, float tol = 0.05f) =>
            Assert.True((expected - actual).magnitude < tol, $"expected {expected}, got {actual}");

        // Job 6: keys 3 / 1 / 2 switch AI vision, follow and spectator; follow trails the target; the camera leaves a dead target.
        [Fact]
        public void Camera_KeysSwitchViews_FollowTrailsTarget_DetachesOnDeath()
        {
            EngineLoop.Reset();
            var agent = new GameObject("Agent");
            var eyes = new GameObject("Eyes");
            eyes.transform.SetParent(agent.transform);
            eyes.transform.localPosition = new Vector3(0f, 1.7f, 0f);
            agent.AddComponent<Awareness>().scannerPosition = eyes.transform;
            var health = agent.AddComponent<Health>();
            var cam = NewCamera(agent.transform, new Vector3(0f, 10f, -20f));
            EngineLoop.Step(0.02f);

            // AI vision parents the camera to Awareness.scannerPosition, here the eyes at (0, 1.7,
            // 0).
            Input.SetKeyUp(KeyCode.Alpha3);
            EngineLoop.Step(0.02f);
            Assert.Equal(PrototypeCamera.CameraMode.AIVision, cam.cameraMode);
            Assert.Same(eyes.transform, cam.transform.parent);
            Near(eyes.transform.position, cam.transform.position);

            Input.SetKeyUp(KeyCode.Alpha1);
            // Four seconds of frames let follow mode settle at height above and distance behind
            // the target, which sits at the origin.
            EngineLoop.Run(4f);
            Assert.Equal(PrototypeCamera.CameraMode.FollowTarget, cam.cameraMode);
            Assert.Null(cam.transform.parent);
            Near(new Vector3(0f, cam.height, -cam.distance), cam.transform.position);

            // Moving the agent 10 units along x should move the settled camera by the same x.
            agent.transform.position = new Vector3(10f, 0f, 0f);
            EngineLoop.Run(4f);
            Near(new Vector3(10f, cam.height, -cam.distance), cam.transform.position);

            Input.SetKeyUp(KeyCode.Alpha2);
            EngineLoop.Step(0.02f);
            Assert.Equal(PrototypeCamera.CameraMode.SpectatorTarget, cam.cameraMode);
            // Spectator mode brings the camera back to (0, 10, -20), the position it was created
            // at.
            Near(new Vector3(0f, 10f, -20f), cam.transform.position);

            Input.SetKeyUp(KeyCode.Alpha3);
            EngineLoop.Step(0.02f);
            // Marking the target dead while in AI vision should unparent the camera and switch to
            // spectator mode.
            health.alive = false;
            EngineLoop.Step(0.02f);
            Assert.Null(cam.transform.parent);
            Assert.Equal(PrototypeCamera.CameraMode.SpectatorTarget, cam.cameraMode);
        }

        // Job 6: free look turns with the mouse axes, no roll.
        [Fact]
        public void Camera_FreeLook_TurnsWithMouse()
        {
            EngineLoop.Reset();
            var cam = NewCamera(null, Vector3.zero);
            cam.cameraMode = PrototypeCamera.CameraMode.FreeLook;
            EngineLoop.Step(0.02f);

            Input.SetAxis("Mouse X", 1f);
            EngineLoop.Run(0.5f);
            Vector3 e = cam.transform.eulerAngles;
            // With Mouse X held at 1 for 0.5 s only yaw changes; pitch and roll stay at zero.
            Assert.InRange(e.y, 1f, 125f);
            Assert.InRange(Signed(e.x), -0.01f, 0.01f);
            Assert.InRange(Signed(e.z), -0.01f, 0.01f);

            Input.SetAxis("Mouse X", 0f);
            Input.SetAxis("Mouse Y", 1f);
            EngineLoop.Run(0.5f);
            // A positive Mouse Y gives a negative pitch, which looks up.
            Assert.True(Signed(cam.transform.eulerAngles.x) < -1f, "mouse up looks up");
        }

        // Start without a Camera warns and turns off; AI vision without an Awareness sits on the target itself.
        [Fact]
        public void Camera_NoCameraComponent_Off_AIVisionWithoutAwareness_OnTarget()
        {
            EngineLoop.Reset();
            var bare = new GameObject("NoCam").AddComponent<PrototypeCamera>();
            EngineLoop.Step(0.02f);
            Assert.Equal(PrototypeCamera.CameraMode.Off, bare.cameraMode);
            Assert.Contains(Debug.logLines, l => l.Contains("Camera not found"));

            var target = new GameObject("Crate");
            target.transform.position = new Vector3(3f, 0f, 0f);
            var cam = NewCamera(target.transform, Vector3.zero);
            cam.cameraMode = PrototypeCamera.CameraMode.AIVision;
            EngineLoop.Step(0.02f);
            Assert.Same(target.transform, cam.transform.parent);
            // Without an Awareness the camera parents to the target and sits one unit above it:
            // (3, 0, 0) becomes (3, 1, 0).
            Near(new Vector3(3f, 1f, 0f), cam.transform.position);
        }
    }
}
