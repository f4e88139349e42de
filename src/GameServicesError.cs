/*
 * Result codes for game service calls, covering login, success and submission failures.
 */
using UnityEngine;

public enum GameServicesError
{
	NotLoggedIn,
	Success,
	AchievementSubmitFailed,
	AchievementAlreadySubmitted,
	ScoreSubmitFailed,
}
