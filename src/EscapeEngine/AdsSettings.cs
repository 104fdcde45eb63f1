namespace EscapeEngine
{
    /// <summary>
    /// MoPub ad units: placeholders until the game's own are filled in.
    /// </summary>
    public class AdsSettings
    {
        public string MoPubAdKey = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
        public string MoPubIntersticialKey = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
    }
}
