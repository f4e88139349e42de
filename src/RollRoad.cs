/// <summary>
/// This file contains constants that are generated for you.
/// This is derived from the resources you create for your game
/// in the Developer Console.  You use the strings contained in
/// here for all API calls that reference achievements or leaderboards.
/// </summary>
public static class RollRoad {

	/// <summary>
	/// Leadeboard HighLevels
	/// </summary>
	public const string leaderboard_high_levels = "YOUR_LEADERBOARD_ID";
}
