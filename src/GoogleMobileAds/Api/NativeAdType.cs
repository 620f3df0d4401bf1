#if UNITY_ANDROID || UNITY_IOS

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
#endif
