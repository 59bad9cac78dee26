/*
 * Enumerations used in GameAnalytics events for progression status, resource flow direction, error
 * severity and ad action. Each one reserves zero for Undefined.
 */
namespace GameAnalyticsSDK;

public enum GAProgressionStatus
{
	Undefined = 0,
	Start = 1,
	Complete = 2,
	Fail = 3
}

public enum GAResourceFlowType
{
	Undefined = 0,
	Source = 1,
	Sink = 2
}

public enum GAErrorSeverity
{
	Undefined = 0,
	Debug = 1,
	Info = 2,
	Warning = 3,
	Error = 4,
	Critical = 5
}

public enum GAAdAction
{
	Undefined = 0,
	Clicked = 1,
	Show = 2,
	FailedShow = 3,
	RewardReceived = 4,
	Request = 5,
	Loaded = 6
}
