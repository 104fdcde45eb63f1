using System;
using System.Collections.Generic;
using UnityEngine;
using EscapeEngine.UILogic;

namespace EscapeEngine
{
    /// <summary>
    /// The game's one object kept over level loads: ads flag, audio, purchases, the collected items
    /// and the menu transitions' return targets.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public event Action OnAdChanged;

        private static GameManager instance;

        /// <summary>
        /// Makes the "GameManager" object on first use, or again once it has been destroyed.
        /// </summary>
        public static GameManager Instance
        {
            get
            {
                if (instance == null || instance.Equals(null))
                {
                    GameObject managerObject = new GameObject("GameManager");
                    DontDestroyOnLoad(managerObject);
                    managerObject.AddComponent<GameManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Instance is set first, since the purchase helper's start reaches back through it.
        /// </summary>
        private void Awake()
        {
            instance = this;
            AudioManager = gameObject.AddComponent<AudioManager>();
            PurchaseHelper = new PurchaseHelper();
            PurchaseHelper.Init();
        }

        /// <summary>
        /// Setting a new value raises OnAdChanged.
        /// </summary>
        public bool bIsAdsEnabled
        {
            get { return isAdsEnabled; }
            set
            {
                if (isAdsEnabled == value)
                    return;

                isAdsEnabled = value;
                if (OnAdChanged != null)
                    OnAdChanged();
            }
        }

        public AudioManager AudioManager { get; private set; }

        public PurchaseHelper PurchaseHelper { get; private set; }

        /// <summary>
        /// The loaded scene's menu controller, or null when the scene has none.
        /// </summary>
        public GameMenuController GameMenuController { get; set; }

        public Dictionary<TransitionMenuType, string> lastTransition = new Dictionary<TransitionMenuType, string>();

        public bool IsSecretRoom { get; set; }

        public int CurrentVideoIndex { get; set; }

        public int CollectedItemsCount { get; set; }

        public int MaxItemsCount
        {
            get { return maxItemsCount; }
        }

        public int MissingItemsCount
        {
            get { return MaxItemsCount - CollectedItemsCount; }
        }

        public bool IsItemCollected
        {
            get { return CollectedItemsCount >= MaxItemsCount; }
        }

        public void IsInternetAvailable(Action available, Action notAvailable)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
                available();
            else
                notAvailable();
        }

        private bool isAdsEnabled = true;

        /// <summary>
        /// How many items the game hides in all.
        /// </summary>
        [SerializeField]
        private int maxItemsCount = 10;
    }
}
