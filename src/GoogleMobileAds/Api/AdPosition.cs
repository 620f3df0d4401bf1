#if UNITY_ANDROID || UNITY_IOS

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an enumeration to specify the position of a BannerView or
    /// InterstitialAd within the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Position at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Position at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Position at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Position at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Position at the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Position at the center of the screen.
        /// </summary>
        Center
    }
}
#endif
