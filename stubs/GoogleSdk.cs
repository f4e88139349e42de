// Stand-ins for the Google ad and game-services SDK types that src/GoogleMobileAds and src/Com name
// but never call, and for the ad plug-in's PlatformSettings: empty declarations, for the build.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
    public class CustomNativeEventArgs : System.EventArgs { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface PendingResult<R> { }
    public class GoogleApiClient { }
    public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}

namespace GleyMobileAds
{
    public class PlatformSettings { }
}
