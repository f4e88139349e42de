/*
 * Names the game's leaderboards; HighLevels is the only entry.
 */
using UnityEngine;


public enum LeaderboardNames
{
    HighLevels

}
