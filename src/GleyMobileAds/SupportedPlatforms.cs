namespace GleyMobileAds
{
    /// <summary>
    /// Supported platforms<para/>
    /// Some might not be available
    /// </summary>
	public enum SupportedPlatforms
	{
		/// <summary>
		/// Platforms for which ad settings exist.
		/// </summary>
		Android,
		iOS,
		Windows
	}
 }
