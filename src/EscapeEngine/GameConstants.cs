namespace EscapeEngine
{
    public static class GameConstants
    {
        /// <summary>
        /// Resources path of the alert prefab, which carries an AlertUIController and its UILabel.
        /// </summary>
        public const string AlertPrefabName = "Prefabs/Alert";
    }
}
