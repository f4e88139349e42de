namespace GleyMobileAds
{
    /// <summary>
    /// Supported advertiser <para/>
    /// Some might not be enabled 
    /// </summary>
	[System.Serializable]
    public enum SupportedAdvertisers
	{
		/// <summary>
		/// The numbers are serialised; keep existing values when adding entries.
		/// </summary>
		Admob=0,
		Vungle=1,
		AdColony=2,
		Chartboost=3,
		Unity=4,
		Heyzap=5,
		AppLovin=6
	}
}
