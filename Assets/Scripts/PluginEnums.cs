/*
 * Shared enumerations for leaderboard time scopes, ad banner sizes, log levels, notification flags
 * and interface orientations.
 */
using UnityEngine;

public enum GameCenterLeaderboardTimeScope
{
	Today,
	Week,
	AllTime
}

public enum MobclixBannerType
{
	iPhone_320x50,
	iPhone_300x250,
	iPad_300x250,
	iPad_728x90,
	iPad_120x600,
	iPad_468x60
}

public enum MobclixLogLevel
{
	Debug,
	Info,
	Warn,
	Error,
	Fatal
}

public enum RemoteNotificationType
{
	None = 0,
	/// <summary>
	/// Power-of-two values combine with OR; for example, Badge | Alert is 5.
	/// </summary>
	Badge = (1 << 0),
	Sound = (1 << 1),
	Alert = (1 << 2)
}

public enum UIInterfaceOrientation
{
	Portrait = 1,
	PortraitUpsideDown = 2,
	LandscapeLeft = 4,
	LandscapeRight = 3
}
