// Stand-in for Cinemachine: the brain and the virtual cameras. A virtual camera is live while it is
// enabled; nothing blends or moves the camera, the blend settings are kept as data.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBrain : MonoBehaviour { }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour { }

    public struct CinemachineBlendDefinition
    {
        public enum Style { EaseInOut }

        public float m_Time;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public struct TransitionParams { public CinemachineBlendDefinition m_OnCameraLive; }

        public TransitionParams m_Transitions;
    }

    public class CinemachineBlendListCamera : CinemachineVirtualCameraBase
    {
        public struct Instruction { public CinemachineBlendDefinition m_Blend; }

        public Instruction[] m_Instructions;
    }

    public class CinemachineClearShot : CinemachineVirtualCameraBase { }

    public class CinemachineFreeLook : CinemachineVirtualCameraBase { }

    public class CinemachineMixingCamera : CinemachineVirtualCameraBase { }

    public class CinemachineStateDrivenCamera : CinemachineVirtualCameraBase { }
}
