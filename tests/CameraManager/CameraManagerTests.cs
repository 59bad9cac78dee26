/*
 * Tests for CameraManager, its transitions and shakes, and the example UI. Scene builds a brain
 * with a Camera, a CinemachineBrain and a 1-second default transition. It adds camera a at z =
 * -10, current at start, and camera b at z = 10, each with a 0.5-second default transition. Live
 * counts a camera as live when its virtual camera is enabled and the other camera's is not. Timing
 * is checked by advancing just short of and just past each expected end.
 */
using Cinemachine;
using DalbeNix.CameraManager;
using DalbeNix.CameraManager.Example;
using UnityEngine;
using Xunit;

public class CameraManagerTests : EngineTest
{
    private CameraManager manager;
    private ManagedCamera a, b;

    private void Scene() => EngineHost.Build(() =>
    {
        manager = Add<CameraManager>("Brain");
        EngineHost.Set(manager, "camera", manager.GetComponent<Camera>());
        EngineHost.Set(manager, "cinemachineBrain", manager.GetComponent<CinemachineBrain>());
        EngineHost.Set(manager, "defaultTransition", Transition.Create(1f));
        a = Cam("A", -10f, true);
        // b is named ExampleId, and the example UI's transition by id is expected to land on it.
        b = Cam("ExampleId", 10f, false);
    });

    private static ManagedCamera Cam(string name, float z, bool current)
    {
        var camera = Add<ManagedCamera>(name);
        camera.transform.position = new Vector3(0f, 0f, z);
        EngineHost.Set(camera, "cinemachineVirtualCameraBase", camera.gameObject.AddComponent<CinemachineVirtualCamera>());
        EngineHost.Set(camera, "setCurrentAtAwake", current);
        EngineHost.Set(camera, "defaultTransition", Transition.Create(0.5f));
        return camera;
    }

    private bool Live(ManagedCamera camera) => camera.CinemachineVirtualCameraBase.enabled && !(camera == a ? b : a).CinemachineVirtualCameraBase.enabled;

    [Fact]
    public void TransitionsByDurationAndBySpeedEndOnTheTargetWithTheirCallback()
    {
        Scene();
        int done = 0;
        // The explicit 1 second overrides both defaults: b is live at 0.9 seconds, but the
        // callback waits until past 1 second.
        manager.Transition(b, 1f, () => done++);
        EngineHost.Advance(0.9f);
        Assert.True(Live(b) && done == 0);
        EngineHost.Advance(0.2f);
        Assert.Equal(1, done);

        // 10 units at 5 per second, held to 1.5 seconds.
        manager.TransitionBySpeed(a, 5f, 1.5f, () => done++);
        EngineHost.Advance(1.4f);
        Assert.True(Live(a) && done == 1);
        EngineHost.Advance(0.2f);
        Assert.Equal(2, done);

        // Played directly on a without the manager, the transition still calls back after its 0.5
        // seconds and leaves a's virtual camera disabled.
        Transition.Create(0.5f).Play(a, null, () => done++);
        EngineHost.Advance(0.6f);
        Assert.Equal((3, false), (done, a.CinemachineVirtualCameraBase.enabled));
    }

    [Fact]
    public void ShakesMoveTheCameraUntilTheyEndOrAreStopped()
    {
        Scene();
        var camera = manager.Camera.transform;
        // The position amplitude is one on each axis with no rotation: after two steps the camera
        // has moved, and 0.5 seconds later it is back at zero.
        manager.ShakePlay(Shake.SmoothTypes.Constant, Shake.NoiseTypes.Sin, Vector3.one, Vector3.zero, 1f, 0.5f);
        EngineHost.Step(2);
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        EngineHost.Advance(0.5f);
        Assert.Equal(Vector3.zero, camera.localPosition);

        // Without the last argument this rotation shake is still turning the camera after 2
        // seconds, and only ShakeStopAll returns it to identity, two steps later.
        manager.ShakePlay(Shake.SmoothTypes.EaseIn, Shake.NoiseTypes.Sin, Vector3.zero, Vector3.one * 5f, 1f);
        EngineHost.Advance(2f);
        Assert.InRange(Quaternion.Angle(Quaternion.identity, camera.localRotation), 0.01f, 9f);
        manager.ShakeStopAll();
        EngineHost.Step(2);
        Assert.Equal(Quaternion.identity, camera.localRotation);
    }

    [Fact]
    public void ExampleButtonsTransitionByNameIndexAndDefaultSkipAndShake()
    {
        Scene();
        var ui = Add<CameraManagerExampleUI>("UI");
        EngineHost.Set(ui, "managedCamera", b);
        EngineHost.Set(ui, "transitionOverride", Transition.Create(0.2f));
        EngineHost.Set(ui, "shake", Shake.Create(Shake.SmoothTypes.Constant, Shake.NoiseTypes.Sin, Vector3.one, Vector3.zero, 1f, 0.3f));

        ui.ButtonTransitionById();
        EngineHost.Advance(0.3f);
        Assert.True(Live(b));
        ui.ButtonTransitionByIndex();
        EngineHost.Advance(0.3f);
        Assert.True(Live(a));
        ui.ButtonTransitionManagerCamera();
        EngineHost.Advance(0.6f);
        Assert.True(Live(b));

        // A skip made two steps into this transition leaves b live, and b is still live 0.3
        // seconds on, past the 0.2-second override.
        ui.ButtonTransitionByIndex();
        EngineHost.Step(2);
        ui.ButtonSkipTransition();
        Assert.True(Live(b));
        EngineHost.Advance(0.3f);
        Assert.True(Live(b));

        ui.ButtonShake();
        EngineHost.Step(2);
        Assert.NotEqual(Vector3.zero, manager.Camera.transform.localPosition);
        EngineHost.Advance(0.3f);
        Assert.Equal(Vector3.zero, manager.Camera.transform.localPosition);
    }
}
