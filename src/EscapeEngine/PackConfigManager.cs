namespace EscapeEngine
{
    /// <summary>
    /// The level packs: 0 is the base pack and open, 1 to 3 are the bonus packs, closed until bought.
    /// </summary>
    public class PackConfigManager
    {
        public class PackConfig
        {
            public bool IsPackOpen { get; set; }
        }

        private static PackConfigManager instance;

        public static PackConfigManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new PackConfigManager();
                return instance;
            }
        }

        private readonly PackConfig[] packs = { new PackConfig { IsPackOpen = true }, new PackConfig(), new PackConfig(), new PackConfig() };

        /// <summary>
        /// The pack whose levels the level menu shows.
        /// </summary>
        public int ActualPackIndex { get; set; }

        public PackConfig GetPackByIndex(int index)
        {
            return packs[index];
        }

        public void UnlockPack(int index)
        {
            packs[index].IsPackOpen = true;
        }
    }
}
