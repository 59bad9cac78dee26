/*
 * Shared defaults for camera transitions: a one-second EaseInOut blend, plus a five-second maximum
 * constant.
 */
using Cinemachine;

namespace DalbeNix.CameraManager
{
    public static class Defaults
    {
        public const float transitionDuration = 1f;
        public const float transitionDurationMax = 5f;
        public const CinemachineBlendDefinition.Style transitionStyle = CinemachineBlendDefinition.Style.EaseInOut;
    }
}
