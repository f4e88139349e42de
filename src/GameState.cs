/*
 * Global flag, false at start, marking that ads are removed.
 */
using UnityEngine;

public static class GameState
{
    public static bool RemoveAdsActive = false;
}
