/*
 * The store or publisher a build is made for. Config.Publisher picks the store links, the rate
 * page, the cross-promotion path and the mobile layout from it.
 */
public enum Publisher
{
    Default,
    BigFish,
    GameHouse,
    IWIN,
    MacAppStore,
    Intenium,
    iOSFree,
    iOSFull,
    GoogleAndroidFree,
    GoogleAndroidFull,
    AmazonAndroidFree,
    AmazonAndroidFull,
    WindowsStore,
    Steam,
    PellaNo
}
