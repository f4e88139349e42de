/*
 * Ad formats with explicit integer values; None is 0, the default.
 */
using UnityEngine;

public enum SupportedAdTypes
{
    None = 0,
    Banner = 1,
    Interstitial = 2,
    Rewarded = 3
}
