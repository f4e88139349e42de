namespace GleyMobileAds{
    /// <summary>
    /// Existing mediation types
    /// </summary>
	public enum SupportedMediation
	{
		/// <summary>
		/// Mediation by fixed order or by percentage.
		/// </summary>
		OrderMediation,
		PercentMediation
	}
}
