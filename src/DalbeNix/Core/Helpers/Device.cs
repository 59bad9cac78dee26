/*
 * Tracks screen metrics on Awake and in Update: the height-to-width ratio, raising an event when
 * it changes, and the rendered-to-native width scale, from which pixels per centimetre and the
 * physical diagonal that separates phones from tablets are derived.
 */
using DalbeNix.Core.DesignPatterns;
using UnityEngine;
using DalbeNix.Core.Attributes;
using DalbeNix.Core.Extensions;

namespace DalbeNix.Core.Helpers
{
    [ScriptExecutionOrder((int) ScriptRank.Managers)]
    public partial class Device : SingletonAutoInitialize<Device>
    {
        const float minTabletDiagonal = 6.5f;
        const float inchToCm = 2.54f;
        const float fallbackDpi = 160f; // Android/Unity fallback

        
        static float ratio;
        static float resolutionDownScale;
        public static float Ratio { get { return ratio; } }
        
        /// <summary>
        /// Starts with an empty handler, so raising it with no subscribers does not throw.
        /// </summary>
        public static event System.Action OnRatioChanged = delegate{};
        
        public static float PxPerCm => ResolutionDpi / inchToCm * ResolutionDownScale;
        public static float ResolutionDownScale => resolutionDownScale;
        public static float ResolutionDpi => Screen.dpi > 0f ? Screen.dpi : fallbackDpi;
        public static float FixedTargetDpi => ResolutionDpi * ResolutionDownScale;
        /// <summary>
        /// Dividing the pixel diagonal by the dpi scaled by the downscale gives inches: 1080x1920
        /// at 440 dpi with no downscale is about 2203/440 ≈ 5.0, which is below 6.5, so a phone.
        /// </summary>
        public static float DeviceDiagonal => Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / FixedTargetDpi;

        public static bool IsPhone => DeviceDiagonal < minTabletDiagonal;
        
        public static bool IsTablet => !IsPhone;

        protected override void Awake()
        {
            base.Awake();
            
            // Runs Manage once so the static values are set before the first Update; because ratio
            // starts at zero, this first pass normally also raises OnRatioChanged.
            Update();
            
        }
        
        void Update()
        {
            Manage();
        }

        /// <summary>
        /// Reads the screen: the aspect ratio (height over width), raising OnRatioChanged when it
        /// changes, and the downscale of the rendered width from the native one.
        /// </summary>
        static void Manage()
        {
            resolutionDownScale = Screen.currentResolution.width > 0 ? (float)Screen.width / Screen.currentResolution.width : 1f;

            float newRatio = (float)Screen.height / Screen.width;
            if (!Mathf.Approximately(newRatio, ratio))
            {
                ratio = newRatio;
                OnRatioChanged();
            }
        }
    }
}
