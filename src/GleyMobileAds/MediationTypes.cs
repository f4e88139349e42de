 /*
  * Names the two mediation modes, by order and by weight.
  */
 namespace GleyMobileAds{
 
  public enum MediationTypes
	{
       Order,
       Weight
	}
 }
