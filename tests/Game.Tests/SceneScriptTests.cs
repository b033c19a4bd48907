/*
 * Builds one in-process scene from bare objects carrying small scene scripts, runs it for 60
 * frames with the up arrow held for the first 30, and checks each script's effect: movement,
 * rotation, light, particle clean-up, character swap, effect spawn, orbit, wall blocking,
 * visibility and wheel spin. It then sends taps and a pause through the Player's runner, and loads
 * a scene to see which objects survive. The Engine collection keeps it from running at the same
 * time as other tests that share the engine.
 */
using Project.Util;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>J23: the scene scripts on objects of one in-process scene, run for a second of frames.</summary>
    [Collection("Engine")]
    public class SceneScriptTests
    {
        [Fact]
        public void J23_SceneScriptsMoveTurnSpawnDestroyAndCount()
        {
            SdkRig.Begin();
            Player.Runner.Start("Cheat"); // registers the Player's scenes, for the scene load below
            EngineHost.Reset();

            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            var rotate = New("Rotate").AddComponent<Rotate>();
            var drift = New("Camera").AddComponent<LowPolyRocks_CameraControl>();
            (drift.cameraMoveSpeed_x, drift.cameraMoveSpeed_y, drift.cameraMoveSpeed_z) = (1f, 2f, 3f);
            var clouds = New("Clouds").AddComponent<LowPolyRocks_CloudsControl>();
            (clouds.cloudsMoveSpeed_x, clouds.cloudsMoveSpeed_z) = (2f, -1f);
            var sun = New("Sun").AddComponent<LowPolyRocks_SunControl>();
            sun.sunRotationSpeed_x = 10f;
            var fire = New("Fire");
            var light = fire.AddComponent<Light>();
            fire.AddComponent<LowPolyRocks_FireLightControl>();

            var burst = New("Burst");
            burst.AddComponent<ParticleAutoDestruction>();
            var particle = New("Particle");
            particle.transform.SetParent(burst.transform, false);
            // The asserts expect this non-looping 0.3 s system with 0.2 s particles to keep Burst
            // alive at the half-second check and gone by one second; Empty, which has no
            // particles, is expected gone already at half a second.
            var main = particle.AddComponent<ParticleSystem>().main;
            (main.loop, main.duration, main.startLifetime) = (false, 0.3f, 0.2f);
            var empty = New("Empty");
            empty.AddComponent<ParticleAutoDestruction>();

            var kept = New("Kept");
            kept.AddComponent<DontDestroyScript>();
            var plain = New("Plain");

            var characters = new[] { New("Knight"), New("Archer"), New("Mage") };
            // Swapper and Demo are created inactive so their fields are filled before activation,
            // which is when Unity runs their start-up code.
            var swapper = New("Swapper", false).AddComponent<Swapper>();
            swapper.character = characters;
            swapper.gameObject.SetActive(true);

            New("Spark");
            New("Flame");
            var demo = New("Demo", false);
            demo.transform.position = new Vector3(1f, 2f, 3f);
            demo.AddComponent<Demo>().effects = new[] { GameObject.Find("Spark"), GameObject.Find("Flame") };
            New("Umeng").AddComponent<UmengAndroidLifeCycleCallBack>();
            demo.SetActive(true);

            var target = New("Target");
            target.transform.position = new Vector3(3f, 0f, 0f);
            var orbit = New("Orbit").AddComponent<MouseOrbitImproved>();
            orbit.target = target.transform;
            var far = New("Far");
            far.transform.position = new Vector3(20f, 0f, 0f);
            var blocked = New("Blocked").AddComponent<MouseOrbitImproved>();
            (blocked.target, blocked.transform.position) = (far.transform, new Vector3(20f, 0f, -5f));
            New("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(20f, 0f, -2f); // its near face 1.5 from Far

            var seen = Visible("Seen", 10f);
            var behind = Visible("Behind", -10f);
            var wheel = New("Wheel");
            wheel.AddComponent<Rigidbody>().useGravity = false;
            wheel.AddComponent<ExampleWheelController>().acceleration = 10f;
            var timer = UtilTimer.Create();
            timer.StartTimer();

            EngineHost.SetKey(KeyCode.UpArrow, true);
            // Thirty frames count as half a second: the timer started just before reads 0.45 to
            // 0.51, and once stopped it keeps that reading through the next 30 frames.
            SdkRig.Frames(30);
            EngineHost.SetKey(KeyCode.UpArrow, false);
            Assert.InRange(timer.GetTime(), 0.45f, 0.51f);
            timer.StopTimer();
            Assert.True(burst != null);
            Assert.True(empty == null);
            SdkRig.Frames(30);

            // Each expected pose is one second at its speed: drift speeds (1, 2, 3) give position
            // (1, 2, 3), the clouds' x 2 and z -1 give (2, 0, -1), and the sun's 10 on x gives 10
            // degrees.
            Assert.True(Quaternion.Angle(Quaternion.Euler(0f, 0f, -120f), rotate.transform.rotation) < 0.1f);
            Assert.True(Vector3.Distance(new Vector3(1f, 2f, 3f), drift.transform.position) < 0.01f);
            Assert.True(Vector3.Distance(new Vector3(2f, 0f, -1f), clouds.transform.position) < 0.01f);
            Assert.True(Quaternion.Angle(Quaternion.Euler(10f, 0f, 0f), sun.transform.rotation) < 0.1f);
            Assert.InRange(light.intensity, 1.5f, 2.5f);
            Assert.True(burst == null);
            Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(characters, c => c.activeSelf));
            Assert.Equal(new Vector3(1f, 2f, 3f), GameObject.Find("Spark(Clone)").transform.position);
            // With the target at (3, 0, 0), the orbit is expected 5 units behind it on z. Blocked,
            // 5 behind Far, is expected to stop on the wall's face at z -1.5.
            Assert.True(Vector3.Distance(new Vector3(3f, 0f, -5f), orbit.transform.position) < 0.01f);
            Assert.True(Vector3.Distance(new Vector3(20f, 0f, -1.5f), blocked.transform.position) < 0.01f);
            Assert.True(seen.Visible);
            Assert.False(behind.Visible);
            Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x < 0f);
            Assert.InRange(timer.GetTime(), 0.45f, 0.51f);

            Player.Runner.Do("tap 1030 50"); // Swapper's button, top right, below Demo's toolbar
            Player.Runner.Do("tap 700 10"); // the second of Demo's two toolbar cells
            var log = SdkRig.Log(() => Player.Runner.Do("pause"));
            // The first tap moved the active character from the first to the second; the second
            // tap spawned Demo's second effect, Flame, at Demo's position.
            Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(characters, c => c.activeSelf));
            Assert.Equal(new Vector3(1f, 2f, 3f), GameObject.Find("Flame(Clone)").transform.position);
            Assert.True(log.IndexOf("[Umeng] onPause") >= 0 && log.IndexOf("[Umeng] onPause") < log.IndexOf("[Umeng] onResume"));

            // After the scene load only the object with DontDestroyScript is expected to remain;
            // the camera, made without it, is destroyed too.
            EngineHost.LoadScene("Cheat");
            Assert.True(kept != null);
            Assert.True(plain == null);
            Assert.True(camera == null);
        }

        /// <summary>
        /// Creates a named object in the current scene and sets its active flag, which defaults to
        /// true.
        /// </summary>
        static GameObject New(string name, bool active = true)
        {
            var go = new GameObject(name);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Puts a MeshRenderer and the visibility trigger on an object at the given z, so its
        /// Visible flag follows whether the camera at the origin sees it.
        /// </summary>
        static UtilRendererVisibleTrigger Visible(string name, float z)
        {
            var go = New(name);
            go.transform.position = new Vector3(0f, 0f, z);
            go.AddComponent<MeshRenderer>();
            return go.AddComponent<UtilRendererVisibleTrigger>();
        }
    }

    /// <summary>UnlockCtrl through the Player: each upgrade tab's lock shows below its stage.</summary>
    public class UnlockTests
    {
        /// <summary>
        /// At stage 9 only the Magic tab's stage is still ahead, so Lock4 is the one lock printed.
        /// </summary>
        [Fact]
        public void TabLocksShowOnlyBelowTheirStage()
        {
            var output = PlayerRun.FromStage(9, "show\n");

            Assert.Contains("Lock4: Magic locked", output);
            Assert.DoesNotContain("Lock1", output);
            Assert.DoesNotContain("Lock2", output);
            Assert.DoesNotContain("Lock3", output);
        }
    }
}
