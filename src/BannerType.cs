/// <summary>
/// Banner size type
/// </summary>
public enum BannerType
{
     /// <summary>
     /// Size type requested for a banner.
     /// </summary>
     Banner,
     SmartBanner
}
