namespace GoogleMobileAds.Api
{
    /// <summary> For specifying the gender of the user. </summary>
    public enum Gender
    {
        /// <summary> Choose this value to set gender as unknown. </summary>
        Unknown = 0,

        /// <summary> Choose this value to set gender as male. </summary>
        Male,

        /// <summary> Choose this value to set gender as female. </summary>
        Female
    }
}
