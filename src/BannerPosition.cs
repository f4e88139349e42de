/// <summary>
/// Banner placement on screen
/// </summary>
public enum BannerPosition
{
     /// <summary>
     /// Vertical place of the banner on screen.
     /// </summary>
     TOP,
     BOTTOM
}
