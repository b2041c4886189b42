namespace GoogleMobileAds.Api
{
    ///<summary> Defines a type of native ad. </summary>
    public enum NativeAdType
    {
        /// <summary> A native ad built with Google assets and rendered by the app. </summary>
        CustomTemplate
    }
}
