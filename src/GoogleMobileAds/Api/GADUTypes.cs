namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender isn't known.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user is female.
        /// </summary>
        Female,
    };

    /// <summary>
    /// Represents a position on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are implicitly 0 through 6 in declaration order. Inserting or reordering entries
        /// changes the number each name maps to.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    };

    /// <summary>
    /// Represents a native ad format.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native custom template ad.
        /// </summary>
        CustomTemplate,
    };
}
