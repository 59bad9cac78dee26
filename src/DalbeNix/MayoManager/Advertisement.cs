/*
 * Wraps the ad SDK singletons for the game: it shows and hides a banner with delayed retries,
 * limits how often interstitials appear, launches rewarded videos, and requests an interstitial on
 * its own after a stretch without touches. Availability and display events from MoPubManager are
 * copied into flags and passed on to public Action hooks. Awake copies inspector settings into
 * static fields before Initialize subscribes to those events. Interstitial callbacks wait on
 * OnInterstitialHide, which a hide event empties after running it once. Banner retries and delays
 * run as coroutines on this component, and HideBanner stops them.
 */
using DalbeNix.AnalyticsManager;
using DalbeNix.Core.DesignPatterns;
using DalbeNix.MayoManager.Advertisements;
using DalbeNix.TouchInput;
using System;
using System.Collections;
using UnityEngine;

namespace DalbeNix.MayoManager
{
	using AnalyticsManager = DalbeNix.AnalyticsManager.AnalyticsManager;

	public class Advertisement : Singleton<Advertisement>
	{
		#region Unity Inspector
		[SerializeField]
		protected bool showBannerAtStart;
		[SerializeField]
		protected float showBannerAtStartDelay;
		[SerializeField]
		protected float showBannerRetryEvery;
		[SerializeField]
		protected float showBannerRetryMax;
		[SerializeField]
		protected bool sendEvent;
		[SerializeField]
		protected bool displayBackgroundForAds;
		#endregion

		#region Banner
		public bool IsBannerDisplayed
		{
			get { return isBannerDisplayed || bIsBannerDisplayed; }
		}
		/// <summary>
		/// Set by ShowBanner on success and cleared by HideBanner; OnApplicationFocus reads it but
		/// never changes it.
		/// </summary>
		protected bool isBannerDisplayed;
		protected bool bIsBannerDisplayed;
		/// <summary>
		/// Failed ShowBanner attempts since the last success; compared with showBannerRetryMax and
		/// reset to zero when a banner shows.
		/// </summary>
		protected int bannerRetries;
		public System.Action OnBannerDisplayed;
		public System.Action OnBannerNotDisplayed;
		#endregion

		#region Interstitial
		public bool IsInterstitialAvailable
		{
			get { return isInterstitialAvailable || bIsInterstitialAvailable; }
		}
		/// <summary>
		/// Holds the last interstitial availability reported through OnAdAvailabilityChanged.
		/// </summary>
		protected bool isInterstitialAvailable;
		protected bool bIsInterstitialAvailable;
		public System.Action OnInterstitialAvailable;
		public System.Action OnInterstitialNotAvailable;
		public System.Action OnInterstitialShow;
		public System.Action OnInterstitialHide;
		#endregion

		#region Rewarded
		public bool IsRewardedVideoAvailable
		{
			get { return isRewardedVideoAvailable || bIsRewardedVideoAvailable; }
		}
		protected bool isRewardedVideoAvailable;
		protected bool bIsRewardedVideoAvailable;
		public System.Action OnRewardedVideoAvailable;
		public System.Action OnRewardedVideoNotAvailable;
		public System.Action OnRewardedShow;
		public System.Action OnRewardedHide;
		#endregion

		#region TempVar
		/// <summary>
		/// Minimum gap between non-forced interstitials, in milliseconds because it is compared
		/// with differences of AdsTime; zero or less turns interstitials off and only runs the
		/// callbacks.
		/// </summary>
		protected static int showAdsEvery;
		[SerializeField]
		protected int _showAdsEvery;
		#endregion

		#region Timer
		/// <summary>
		/// Unix millisecond time of the last interstitial attempt; it starts at 0, so the first
		/// non-forced call always passes the interval check.
		/// </summary>
		protected long lastAdsAt;
		#endregion

		protected LoadingAdsBackground loadingAdsBackground;

		#region AutoAds
		protected bool autoAds;
		protected string autoAdsPlacement;

		[SerializeField]
		protected bool _autoAdsEnable;
		protected static bool autoAdsEnable;

		[SerializeField]
		protected int _autoAdsEvery;
		/// <summary>
		/// Idle threshold in seconds, compared against Time.unscaledTime in Update.
		/// </summary>
		protected static int autoAdsEvery;
		/// <summary>
		/// Unscaled time of the last first touch; it starts at 0, so without any touch the first
		/// auto ad can fire autoAdsEvery seconds after start.
		/// </summary>
		protected float autoAdsLastInteraction;

		/// <summary>
		/// Allows one auto interstitial per idle stretch; OnTouchDown clears it.
		/// </summary>
		protected bool autoAdsDisplayed;

		[SerializeField]
		protected bool _autoAdsForceNoSleep;
		protected static bool autoAdsForceNoSleep;
		#endregion


		#region Debug
		protected bool debugEnableLog;
		protected bool debugShowDebugger;
		protected bool debugNoAds;
		public bool DebugNoAds { get { return debugNoAds; } }
		#endregion

		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			// Copies inspector values into the statics before Initialize runs, so later reads use
			// this object's settings.
			showAdsEvery = _showAdsEvery;
			autoAdsEnable = _autoAdsEnable;
			autoAdsEvery = _autoAdsEvery;
			autoAdsForceNoSleep = _autoAdsForceNoSleep;
			Initialize();
		}

		public void Initialize()
		{
			TouchManager.Instance.OnFirstTouchDown += OnTouchDown;
			MoPubManager.Instance.OnAvailabilityChanged += OnAdAvailabilityChanged;
			MoPubManager.Instance.OnDisplayChanged += OnAdDisplayChanged;
			if (showBannerAtStart) ShowBannerRetryAuto(showBannerAtStartDelay);

			AdsManagerDebug("Initialize()");
		}

		/// <summary>
		/// Called when [destroy].
		/// </summary>
		protected override void OnDestroy()
		{
			if (Instance != this)
			{
				TouchManager.Instance.OnFirstTouchDown -= OnTouchDown;
				MoPubManager.Instance.OnAvailabilityChanged -= OnAdAvailabilityChanged;
				MoPubManager.Instance.OnDisplayChanged -= OnAdDisplayChanged;
			}
			base.OnDestroy();
		}

		#region Debug
		/// <summary>
		/// Advertisements the manager debug.
		/// </summary>
		/// <param name="_value"></param>
		protected void AdsManagerDebug(string _value)
		{
			if (debugEnableLog) DebugManager.Instance.DebugText(_value);
		}
		#endregion

		#region Events
		/// <summary>
		/// Ons the application focus.
		/// </summary>
		/// <param name="focus">If set to <c>true</c> focus.</param>
		private void OnApplicationFocus(bool focus)
		{
			if (Instance == this)
			{
				if (!focus)
				{
					if (isBannerDisplayed)
					{
						Advertisements.MoPubManager.Instance.Hide();
					}
				}
				else
				{
					if (isBannerDisplayed)
					{
						Advertisements.MoPubManager.Instance.Show();
					}
				}
			}

		}

		/// <summary>
		/// Ons the touch down.
		/// </summary>
		/// <param name="_fingerTouch">Finger touch.</param>
		private void OnTouchDown(FingerTouch _fingerTouch)
		{
			autoAdsLastInteraction = Time.unscaledTime;
			autoAdsDisplayed = false;
		}

		/// <summary>
		/// The ad SDK loaded (or lost) an interstitial or a rewarded video.
		/// </summary>
		private void OnAdAvailabilityChanged(MoPub.AdFormat _format, bool _available)
		{
			if (_format == MoPub.AdFormat.Interstitial)
			{
				// Records availability, then invokes exactly one of the two hooks depending on the
				// flag.
				isInterstitialAvailable = _available;
				(_available ? OnInterstitialAvailable : OnInterstitialNotAvailable)?.Invoke();
			}
			else if (_format == MoPub.AdFormat.RewardedVideo)
			{
				isRewardedVideoAvailable = _available;
				(_available ? OnRewardedVideoAvailable : OnRewardedVideoNotAvailable)?.Invoke();
			}
		}

		/// <summary>
		/// A full-screen ad was shown or dismissed; OnInterstitialHide holds the callbacks of one display.
		/// </summary>
		private void OnAdDisplayChanged(MoPub.AdFormat _format, bool _shown)
		{
			if (_format == MoPub.AdFormat.Interstitial)
			{
				if (_shown)
				{
					OnInterstitialShow?.Invoke();
				}
				else
				{
					// Takes and clears the accumulated handlers before invoking them, so each
					// callback added by ShowInterstitial runs once per hide, and handlers added
					// while they run wait for the next display.
					var onHide = OnInterstitialHide;
					OnInterstitialHide = null;
					onHide?.Invoke();
				}
			}
			else if (_format == MoPub.AdFormat.RewardedVideo)
			{
				(_shown ? OnRewardedShow : OnRewardedHide)?.Invoke();
			}
		}
		#endregion

		#region Unity Method
		/// <summary>
		/// Update this instance.
		/// </summary>
		protected void Update()
		{
			// Auto ads: an interstitial once the player has not touched the screen for autoAdsEvery seconds.
			if (autoAdsEnable && autoAds && !autoAdsDisplayed && Time.unscaledTime - autoAdsLastInteraction >= autoAdsEvery)
			{
				// Set before the request so Update does not ask again next frame;
				// ShowInterstitial's own interval check may still skip the ad.
				autoAdsDisplayed = true;
				ShowInterstitial(autoAdsPlacement);
			}
		}
		#endregion

		#region Auto Ads
		public void SetAutoAds(bool _value, string _placement = "Undefined")
		{
			autoAds = _value;
			autoAdsPlacement = _placement;
		}
		#endregion

		#region Ads Time
		/// <summary>
		/// Ads the time.
		/// </summary>
		/// <returns>The time.</returns>
		public long AdsTime()
		{
			return System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
		#endregion

		#region Banner Display
		/// <summary>
		/// Shows the banner retry.
		/// </summary>
		/// <param name="_delay">Delay.</param>
		public void ShowBannerRetryAuto(float _delay = 0f)
		{
			if (Instance != null)
			{
				// Each call starts its own coroutine; HideBanner's StopAllCoroutines cancels any
				// that are still waiting.
				DelayedCall(_delay, () =>
				{
					ShowBanner(false);
				});
			}
		}

		protected Coroutine DelayedCall(float _delay, System.Action _callback)
		{
			return StartCoroutine(DelayedCallIEnumerator(_delay, _callback));
		}

		protected IEnumerator DelayedCallIEnumerator(float _delay, System.Action _callback)
		{
			yield return new WaitForSeconds(_delay);
			_callback();
		}

		/// <summary>
		/// Shows the banner.
		/// </summary>
		/// <param name="_force">If set to <c>true</c> force.</param>
		public void ShowBanner(bool _force = false)
		{
			// Already shown and not forced: nothing happens, so repeated calls do not show it
			// again.
			if (isBannerDisplayed && !_force) return;

			if (MoPubDisplayer.Instance.Show())
			{
				isBannerDisplayed = true;
				bannerRetries = 0;
				OnBannerDisplayed?.Invoke();
			}
			else
			{
				OnBannerNotDisplayed?.Invoke();
				// Post-increment compares the old count: with showBannerRetryMax 3, retries are
				// scheduled at counts 0, 1 and 2, so at most three retries follow the first
				// failure, each showBannerRetryEvery seconds apart.
				if (bannerRetries++ < showBannerRetryMax) ShowBannerRetryAuto(showBannerRetryEvery);
			}
		}

		/// <summary>
		/// Hides the banner.
		/// </summary>
		public void HideBanner()
		{
			// Stops every coroutine on this component, including pending banner retries, but
			// leaves bannerRetries unchanged.
			StopAllCoroutines();
			if (isBannerDisplayed)
			{
				isBannerDisplayed = false;
				Advertisements.MoPubDisplayer.Instance.Hide();

			}
		}
		#endregion

		#region RewardedVideo
		public void ShowRewardedVideo(System.Action<bool> _callback)
		{
			ShowRewardedVideo("Undefined", _callback);
		}

		/// <summary>
		/// Shows the rewarded video.
		/// </summary>
		/// <param name="_callback">Callback return true if the user won the reward.</param>
		/// <param name="_placement">Placement identifier.</param>
		public void ShowRewardedVideo(string _placement = "Undefined", System.Action<bool> _callback = null)
		{
			// Sends the analytics event only when a rewarded video is available; the show request
			// below runs either way.
			ProposeRewardedVideo(_placement);

			AdsManagerDebug("ShowRewardedVideo");

			if (debugNoAds)
			{
				// With debugNoAds the reward is granted at once and nothing is shown.
				_callback?.Invoke(true);
			}
			else
			{
				MoPubDisplayer.Instance.ShowRewardedVideoWithDelay(_placement, (_hasBeenRewarded) =>
				{
					_callback?.Invoke(_hasBeenRewarded);
				});
			}
		}
		#endregion

		#region Interstitial Display
		public void ShowInterstitial(System.Action _callback)
		{
			ShowInterstitial(false, "Undefined", _callback);
		}

		public void ShowInterstitial(string _placement, System.Action _callback = null)
		{
			ShowInterstitial(false, _placement, _callback);
		}

		/// <summary>
		/// Shows the interstitial.
		/// </summary>
		/// <param name="_force">If set to <c>true</c> _force.</param>
		/// <param name="_placement">Placement identifier.</param>
		/// <param name="_callback">Callback.</param>
		public void ShowInterstitial(bool _force = false, string _placement = "Undefined", System.Action _callback = null)
		{
			long currentAdTimestamp = AdsTime();

			AdsManagerDebug("autoAds timer check");
			AdsManagerDebug(currentAdTimestamp + "<" +  lastAdsAt + " = " + (currentAdTimestamp < lastAdsAt));
			// If the clock moved backwards, lastAdsAt is pulled back to now so the elapsed time
			// below is never negative.
			if (currentAdTimestamp < lastAdsAt)
			{
				lastAdsAt = currentAdTimestamp;
			}

			AdsManagerDebug("try show interstitial");

			if (showAdsEvery <= 0)
			{
				AdsManagerDebug("interstitial disabled");
				_callback?.Invoke();
			}
			else
			{
				if (!_force)
				{
					// Example: showAdsEvery 30000, lastAdsAt 100000 and now 125000 give 25000,
					// which is too early; at 131000 the difference 31000 passes.
					if ((currentAdTimestamp - lastAdsAt) > showAdsEvery)
					{
						if (IsInterstitialAvailable)
						{
							// Seconds since the previous attempt, sent as value1 with the
							// analytics event.
							float timeElapsed = (currentAdTimestamp - lastAdsAt) / 1000f;
							AnalyticsManager.Instance.SendEvent("ADS_AD_INTERSTITIAL", new ParameterValuePair {
								parameter = new AnalyticsManager.Parameter {
									name = AnalyticsManager.Parameter.Name.AD_PLACEMENT,
									value = _placement
								},
								value1 = timeElapsed
							});

							// The caller's callback waits until OnAdDisplayChanged reports the
							// interstitial hidden.
							OnInterstitialHide += () => {
								_callback?.Invoke();
							};

							AdsManagerDebug("onInterstitial");

							MoPubDisplayer.Instance.ShowInterstitialAd(_placement, true);
						}
						else
						{
							AdsManagerDebug("interstitial is not available");

							_callback?.Invoke();
						}

						// Set even when no interstitial was available, so the next non-forced try
						// again waits a full interval.
						lastAdsAt = currentAdTimestamp;
					}
					else
					{
						AdsManagerDebug("try show interstitial too early");

						_callback?.Invoke();
					}
				}
				else
				{
					// The forced path skips the interval check but still needs a loaded
					// interstitial; lastAdsAt moves only when one is shown.
					if (IsInterstitialAvailable)
					{
						AnalyticsManager.Instance.SendEvent("ADS_AD_INTERSTITIAL", new ParameterValuePair {
							parameter = new AnalyticsManager.Parameter {
								name = AnalyticsManager.Parameter.Name.AD_PLACEMENT,
								value = _placement
							}
						});

						OnInterstitialHide += () => {
							_callback?.Invoke();
						};

						// Recording the time here means a forced show also delays the next
						// non-forced one.
						lastAdsAt = AdsTime();

						AdsManagerDebug("onInterstitial");

						MoPubDisplayer.Instance.ShowInterstitialAd(_placement, true);
					}
					else
					{
						AdsManagerDebug("interstitial is not available");
						_callback?.Invoke();
					}
				}
			}
		}

		/// <summary>
		/// Provide the rewarded video if the video is loaded and available
		/// </summary>
		/// <param name="_placement"></param>
		public void ProposeRewardedVideo(string _placement = "Undefined")
		{
			if (IsRewardedVideoAvailable)
			{
				AnalyticsManager.Instance.SendEvent("ADS_AD_REWARDED_VIDEO", new ParameterValuePair {
					parameter = new AnalyticsManager.Parameter {
						name = AnalyticsManager.Parameter.Name.AD_PLACEMENT,
						value = _placement
					}
				});
			}
		}
		#endregion
	}
} //namespace DalbeNix.MayoManager
