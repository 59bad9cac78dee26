/*
 * Builds one SDK GameObject carrying the SDK component and its advertisement, analytics,
 * cross-promotion and purchasing managers, and exposes each through a static property. Initialize
 * assigns Instance before activating the object. The TelbetorSDK Awake that activation triggers
 * therefore sees Instance set and builds no second object. A TelbetorSDK placed in a scene builds
 * one only while Instance is null.
 */
using UnityEngine;
using Telbetor.MayoSDK.Analytics;
using Telbetor.MayoSDK.Advertisement;
using Telbetor.MayoSDK.CrossPromo;
using Telbetor.MayoSDK.Purchasing;

namespace Telbetor.MayoSDK
{
    public partial class TelbetorSDK : MonoBehaviour
    {
        public static TelbetorSDK Instance { get; set; }

        public static AdvertisementManager Advertisement { get; set; }
        public static AnalyticsManager Analytics { get; set; }
        public static CrossPromoManager CrossPromo { get; set; }
        public static PurchasingManager Purchasing { get; set; }

        void Awake()
        {
            if (Instance == null) Initialize();
        }

        internal static void Initialize()
        {
            GameObject sdkGameObject = Create("_SDK");

            Instance = sdkGameObject.AddComponent<TelbetorSDK>();
            Advertisement = sdkGameObject.AddComponent<AdvertisementManager>();
            Analytics = sdkGameObject.AddComponent<AnalyticsManager>();
            CrossPromo = sdkGameObject.AddComponent<CrossPromoManager>();
            Purchasing = sdkGameObject.AddComponent<PurchasingManager>();
            sdkGameObject.SetActive(true);
        }

        /// <summary>
        /// An inactive object, so that the components added to it wake together once it is activated.
        /// </summary>
        private static GameObject Create(string name)
        {
            GameObject created = new GameObject(name);
            created.SetActive(false);
            return created;
        }
    }
}
