namespace GoogleMobileAds.Api
{
    // Enum containing the various GADUNativeAdType values.
    public enum NativeAdType
    {
        /// <summary>
        /// As the only member, it is also the enum's default value.
        /// </summary>
        CustomTemplate
    }
}
