using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace GleyMobileAds
{
    /// <summary>
    /// Interface with all functions
    /// </summary>
    public interface ICustomAds
    {
        /// <summary>
        /// Method is called whe game initializes
        /// Execute initialization code 
        /// </summary>
        /// <param name="consent">user consent </param>
        /// <param name="platformSettings">used platform</param>
        void InitializeAds(GDPRConsent consent, List<PlatformSettings> platformSettings);

        /// <summary>
        /// Method is called when you ask if rewarded video is available 
        /// </summary>
        /// <returns>true or false</returns>
        bool IsRewardVideoAvailable();

        /// <summary>
        /// Method is called when you want to show a reward video 
        /// </summary>
        /// <param name="CompleteMethod">callback after rewarded video is completed. The value is boolean (true or false) and represents if the reward has to be given. </param>
        void ShowRewardVideo(UnityAction<bool> CompleteMethod);
        /// <summary>
        /// This overload's callback also receives a string besides the reward flag.
        /// </summary>
        void ShowRewardVideo(UnityAction<bool, string> CompleteMethod);

        /// <summary>
        /// Method is called when you ask if interstitial ad is available 
        /// </summary>
        /// <returns>true or false</returns>
        bool IsInterstitialAvailable();

        /// <summary>
        /// Method is called when you want to show an interstitial ad
        /// </summary>
        /// <param name="InterstitialClosed">callback is function is closed</param>
        void ShowInterstitial(UnityAction InterstitialClosed);
        /// <summary>
        /// This overload's callback receives a string when the ad closes.
        /// </summary>
        void ShowInterstitial(UnityAction<string> InterstitialClosed);

        /// <summary>
        /// Method called when you ask if banner is available
        /// </summary>
        /// <returns>true or false</returns>
        bool IsBannerAvailable();

        /// <summary>
        /// Method is called when you want to show a banner add
        /// </summary>
        /// <param name="position">where should the ad be placed</param>
        /// <param name="bannerType">ad type</param> 
        /// <param name="DisplayResult">after the add was shown, display result is called </param>
        void ShowBanner(BannerPosition position,BannerType bannerType ,UnityAction<bool, BannerPosition,BannerType> DisplayResult);

        /// <summary>
        /// Method is called when you want to hide the banner
        /// </summary>
        void HideBanner(); 

        /// <summary>
        /// Reports whether a banner has already been used; ResetBannerUsage clears that state.
        /// </summary>
        bool BannerAlreadyUsed();

        /// <summary>
        /// Method is called when banner needs to reset
        /// </summary>
        void ResetBannerUsage();

        /// <summary>
        /// Method called when consent changes
        /// </summary>
        void UpdateConsent(GDPRConsent consent);

    }
    
}
