namespace EscapeEngine
{
    /// <summary>
    /// Store IDs of the in-app products, as PurchaseHelper lists them.
    /// </summary>
    public class PurchaseSettigs
    {
        public string BonusPack1ID = "com.elretra.craftescape.bonuslevels1";
        public string BonusPack2ID = "com.elretra.craftescape.bonuslevels2";
        public string BonusPack3ID = "com.elretra.craftescape.bonuslevels3";
        public string AllInPackageID = "com.elretra.craftescape.allinpackage";
        public string RemoveAdsID = "com.elretra.craftescape.removeads";

        /// <summary>
        /// Prefix of the item products; the number of missing items follows it.
        /// </summary>
        public string ItemID = "com.elretra.craftescape.strawberry";
    }
}
