#if UNITY_ANDROID || UNITY_IOS

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies an enumeration of genders.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender was not specified.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user's gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user's gender is female.
        /// </summary>
        Female
    }
}
#endif
