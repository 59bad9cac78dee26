using DalbeNix.Core.DesignPatterns;
using System;
using UnityEngine;
using DalbeNix.Core.Attributes;

namespace DalbeNix.Core.Helpers
{
    /// <summary>
    /// Allows you to manage the App version and know if the version has been updated
    /// </summary>
    [ScriptExecutionOrder(-1)]
    public class AppVersion : SingletonAutoInitialize<AppVersion>
    {
        /// <summary>
        /// The last version of the app before the player update it
        /// </summary>
        private static string previousVersion;

        /// <summary>
        /// The PlayerPrefs key that keeps the version of the last launch
        /// </summary>
        private const string PreviousVersionKey = "AppVersion.previousVersion";

        /// <summary>
        /// The current version of the app
        /// </summary>
        private static string currentVersion;

        /// <summary>
        /// Method triggered when the app version has been updated
        /// </summary>
        protected Action<string, string> whenUpdated = delegate { };

        /// <summary>
        /// Method triggered when the app version has been updated
        /// </summary>
        /// <param name="_whenUpdated">The method triggered when the app version is updated</param>
        public void WhenUpdated(Action<string, string> _whenUpdated)
        {
            // Replaces any earlier handler rather than adding to it. Passing null makes the call
            // throw when an update is detected.
            whenUpdated = _whenUpdated;
            // A handler handed in after Awake found the update still hears of this launch's one.
            if (hasBeenUpdated && Instance == this)
                whenUpdated(previousVersion, currentVersion);
        }

        /// <inheritdoc/>
        protected override void Awake()
        {
            currentVersion = Application.version;
            previousVersion = PlayerPrefs.GetString(PreviousVersionKey, null);
            // A null previous version differs from any real version, so it counts as an update.
            hasBeenUpdated = previousVersion != currentVersion;
            if (hasBeenUpdated)
            {
                Debug.Log($"[AppVersion] Version has been updated from {previousVersion} to {currentVersion}");
                whenUpdated(previousVersion, currentVersion);
            }

            PlayerPrefs.SetString(PreviousVersionKey, currentVersion);

            base.Awake();
        }

        #region Properties/Fields

        /// <summary>
        /// Is true when the app version has been updated. 
        /// </summary>
        private static bool hasBeenUpdated;

        #endregion

        #region Singleton

        /// <summary>
        /// True once the version manager has been initialized
        /// </summary>
        private static bool isInitialized = false;

        #endregion
    }
}
