// Stand-in for the game-services plug-in (GameServices): no server is reached. LogIn signs in
// locally; SubmitScore keeps each leaderboard's best score; ShowLeaderboadsUI prints them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GameServices
{
    static GameServices instance;
    bool loggedIn;
    readonly Dictionary<LeaderboardNames, long> best = new Dictionary<LeaderboardNames, long>();

    public static GameServices Instance => instance ??= new GameServices();

    public void LogIn(UnityAction<bool> LoginComplete)
    {
        loggedIn = true;
        Debug.Log("Signed in to game services");
        LoginComplete?.Invoke(true);
    }

    public void SubmitScore(long score, LeaderboardNames leaderboardName, UnityAction<bool, GameServicesError> SubmitComplete)
    {
        if (!loggedIn)
        {
            SubmitComplete?.Invoke(false, GameServicesError.NotLoggedIn);
            return;
        }
        if (!best.TryGetValue(leaderboardName, out long old) || score > old) best[leaderboardName] = score;
        SubmitComplete?.Invoke(true, GameServicesError.Success);
    }

    public void ShowLeaderboadsUI()
    {
        Debug.Log("Leaderboards:");
        foreach (var board in best) Debug.Log("  " + board.Key + ": " + board.Value);
    }
}
