namespace GoogleMobileAds.Api
{
    #region Unity Doc

    /// <summary>
    /// Enum for specifying gender.
    /// </summary>

    #endregion
    public enum Gender
    {
        #region Unity Doc

        /// <summary>
        /// The gender is unknown.
        /// </summary>

        #endregion
        Unknown = 0,

        #region Unity Doc

        /// <summary>
        /// The gender is male
        /// </summary>

        #endregion
        Male = 1,

        #region Unity Doc

        /// <summary>
        /// The gender is female
        /// </summary>

        #endregion
        Female = 2
    }
}
