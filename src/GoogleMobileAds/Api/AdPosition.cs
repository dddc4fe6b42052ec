namespace GoogleMobileAds.Api
{
    #region Unity Doc

    /// <summary>
    /// Enum for specifying ad positions.
    /// </summary>

    #endregion
    public enum AdPosition
    {
        #region Unity Doc

        /// <summary>
        /// The Ad must be presented at the top of the screen.
        /// </summary>

        #endregion
        Top = 0,

        #region Unity Doc

        /// <summary>
        /// The Ad must be presented at the bottom of the screen.
        /// </summary>

        #endregion
        Bottom = 1,
   }
}
