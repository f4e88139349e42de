using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// On screen positions for banner and native view.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Screen anchor of a banner or native view.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    /// <summary>
    /// Adapter initialization state.
    /// </summary>
    public enum AdapterState
    {
        // Adapter is not ready for requests.
        NotReady = 0,
        // Adapter is initialized and ready for requests.
        Ready = 1
    }

    /// <summary>
    /// Ad request gender.
    /// </summary>
    public enum Gender
    {
        // Unknown user gender.
        Unknown = 0,

        // The user is male.
        Male = 1,

        // The user is female.
        Female = 2
    }

    /// <summary>
    /// Native Ad Type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Only custom template native ads are supported.
        /// </summary>
        CustomTemplate
    }
}
