using DalbeNix.Core.Unity.Extensions;
using UnityEngine;

namespace DalbeNix.MayoManager.IntegrationCheckers
{
    public class Panel : MonoBehaviour
    {
#pragma warning disable
        [SerializeField]
        private Title defaultTitle;

        [SerializeField]
        private Info defaultInfo;
#pragma warning restore

        private bool isActivated = false;

        public bool IsActivated { get { return this.isActivated; } }

        public void SetActive(bool _value)
        {
            if (this.gameObject.activeSelf != _value)
            {

                if (_value)
                {
#if _DEBUG
                    this.InitializePanel();
#endif
                }
                else
                {
#if _DEBUG
                    this.DeinitializePanel();
#endif
                }

            }

            this.isActivated = _value;
            this.gameObject.SetActive(_value);
        }

        protected void InitializePanel()
        {
            var titleTransform = this.transform.Find("vlgDebug02");

            if (titleTransform == null)
            {
                titleTransform = new GameObject("vlgDebug02").TransformOnNewGameObjectParent(this.transform);
                Utilities.ResetTransform(titleTransform);

                var titleOrigin = new GameObject("titleOrigin").RectTransformOnNewGameObjectParent(titleTransform);
                titleOrigin.anchorMin = new Vector2(0, 1);
                titleOrigin.anchorMax = new Vector2(0, 1);
                titleOrigin.localPosition = Vector3.zero;
                titleOrigin.localRotation = Quaternion.identity;
                titleOrigin.localScale = Vector3.one;
                titleOrigin.sizeDelta = new Vector2(140, 30);

                titleOrigin.pivot = new Vector2(0, 1);
            }

            var lgTransform = this.transform.Find("lg02");

            if (lgTransform == null)
            {
                lgTransform = new GameObject("lg02").TransformOnNewGameObjectParent(this.transform);
                Utilities.ResetTransform(lgTransform);

                var infoOrigin = new GameObject("infoOrigin").RectTransformOnNewGameObjectParent(lgTransform);
                infoOrigin.anchorMin = new Vector2(0, 1);
                infoOrigin.anchorMax = new Vector2(0, 1);
                infoOrigin.localPosition = Vector3.zero;
                infoOrigin.localRotation = Quaternion.identity;
                infoOrigin.localScale = Vector3.one;
                infoOrigin.sizeDelta = new Vector2(140, 30);

                infoOrigin.pivot = new Vector2(0, 1);
            }

#if !UNITY_EDITOR
            var version = Application.version;
            var subVersions = version.Split('.');

            foreach (var sub in subVersions)
            {
                this.defaultTitle.Clone().AddTitle("");
            }
 
            this.defaultTitle.Clone().AddTitle("--------------");
            this.defaultInfo.Clone().AddInfo("Build Version", "[ " + version + " ]");

            if (!Application.isConsolePlatform)
            {
                this.defaultTitle.Clone().AddTitle("--------------");
                var level = Game.GameManager.Instance.PlayerLevel + 1;
                var ads = Advertisement.Instance;

                this.defaultInfo.Clone().AddInfo("Current Level", "[ " + level + " ]");

                this.defaultTitle.Clone().AddTitle("--------------");
                this.defaultInfo.Clone().AddInfo("Ads", "[ " + !ads.DebugNoAds + " ]");
                this.defaultInfo.Clone().AddInfo("Banner", "[ " + ads.IsBannerDisplayed + " ]");
                this.defaultInfo.Clone().AddInfo("Interstitial", "[ " + ads.IsInterstitialAvailable + " ]");
                this.defaultInfo.Clone().AddInfo("Rewarded", "[ " + ads.IsRewardedVideoAvailable + " ]");
                this.defaultTitle.Clone().AddTitle("--------------");
            }
#endif

        }

        protected void DeinitializePanel()
        {
            this.defaultInfo.UncloneAll();
            this.defaultTitle.UncloneAll();
        }
    }
}
