/*
 * A callback contract with one method for each App Tracking Transparency authorization outcome.
 */
namespace GameAnalyticsSDK;

public interface IGameAnalyticsATTListener
{
	void GameAnalyticsATTListenerNotDetermined();

	void GameAnalyticsATTListenerRestricted();

	void GameAnalyticsATTListenerDenied();

	void GameAnalyticsATTListenerAuthorized();
}
