using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// Pack item ui controller.
    /// </summary>
    public class UIPackItemController : MonoBehaviour
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the index of the pack.
        /// </summary>
        /// <value>The index of the pack.</value>
        public int PackIndex
        {
            get { return packIndex; }
            set { packIndex = value; }
        }

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// Every item starts closed and incomplete until a caller sets the real state.
        /// </summary>
        void Awake()
        {
            SetItemState(false, false);
        }

        #endregion

        #region Public methods

        public void OnClick()
        {
            // Clicks on closed packs are ignored. ActualPackIndex is set before the scene load so
            // that it is already in place when SelectLevelMenu loads.
            if (!PackConfigManager.Instance.GetPackByIndex(packIndex).IsPackOpen)
                return;

            PackConfigManager.Instance.ActualPackIndex = packIndex;

            Application.LoadLevel("SelectLevelMenu");
        }

        /// <summary>
        /// Reads and writes the label text directly; no separate copy of the name is kept.
        /// </summary>
        public string PackName
        {
            get { return packNameLabel.text; }
            set { packNameLabel.text = value; }
        }

        /// <summary>
        /// Circle mask alpha encodes the state: 1 for complete, 0.4 for open, 0.1 for closed. A
        /// closed pack reuses the open mask sprite, so only the alpha and the cross mark it as
        /// closed.
        /// </summary>
        public void SetItemState(bool bIsOpen, bool bIsComplete)
        {
            isOpen = bIsOpen;
            isComplete = bIsComplete;

            if (isOpen)
            {
                ribbonSprite.spriteName = txtOpenRibbonSpriteName;
				ribbonCloseCrossSprite.enabled = false;
                if(isComplete)
                {
                    circleMaskSprite.spriteName = txtCircleMaskCompleteSpriteName;
                    circleMaskSprite.alpha = 1f;
                }
                else
                {
                    circleMaskSprite.spriteName = txtCircleMaskOpenSpriteName;
                    circleMaskSprite.alpha = 0.4f;
                }
            }
            else
            {
                ribbonSprite.spriteName = txtCloseRibbonSpriteName;
				ribbonCloseCrossSprite.enabled = true;
                circleMaskSprite.spriteName = txtCircleMaskOpenSpriteName;
                circleMaskSprite.alpha = 0.1f;
            }
        }

        public bool IsPackOpen()
        {
            return isOpen;
        }

        public bool IsPackComplete()
        {
            return isComplete;
        }

        #endregion

        #region Public members

        /// <summary>
        /// Ribbon sprite
        /// </summary>
        public UISprite ribbonSprite;

        /// <summary>
        /// Packname label
        /// </summary>
        public UILabel packNameLabel;

		public UISprite ribbonCloseCrossSprite;

        /// <summary>
        /// circle mask
        /// </summary>
        public UISprite circleMaskSprite;

        /// <summary>
        /// game image
        /// </summary>
        public UISprite gameImageSprite;

        #endregion

        #region Private members
        /// <summary>
        /// The state of is open pack.
        /// </summary>
        private bool isOpen;

        /// <summary>
        /// The state of is complete pack.
        /// </summary>
        private bool isComplete;

        /// <summary>
        /// The index of the pack.
        /// </summary>
        private int packIndex;

        /// <summary>
        /// The name of the open ribbon sprite.
        /// </summary>
        private string txtOpenRibbonSpriteName = "ribbon_open";

        /// <summary>
        /// The name of the close ribbon sprite.
        /// </summary>
		private string txtCloseRibbonSpriteName = "ribbon_close";
		
        private string txtCircleMaskCompleteSpriteName = "circle_mask_complete";
        
        private string txtCircleMaskOpenSpriteName = "circle_mask_open";

        #endregion
    }
}
