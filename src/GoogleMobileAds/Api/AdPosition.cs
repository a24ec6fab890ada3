/*
 * Screen anchor for a banner; AdmobController uses Bottom.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Choose from common positions for ads at the top or bottom of the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are in declaration order, starting at zero.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
