/// <summary>
/// Where AdsManager places the bottom banner: on the bottom edge, or 15 pixels off it.
/// </summary>
public enum BannerAlign
{
    BOTTOM_Y_0,
    BOTTOM_Y_15,
}
