/*
 * Styles one scroll-list item from a UIScrollItemState by setting the frame and caption-frame
 * sprites, the button's normal sprite, the caption color and a sign sprite. Complete uses the done
 * look with a done sign, and Open uses the base look with no sign. Close, Lock and Hidden share
 * the dark look, and Lock and Hidden also show a lock sign. The state is kept so it can be read
 * back through GetItemState, and the caption text and level image are set by separate calls.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class ScrollItemUIController : MonoBehaviour
    {
        #region Public methods

        public void SetItemState(UIScrollItemState currentState)
        {
            // The state is stored first, so GetItemState returns it even if no branch below
            // matches.
            itemState = currentState;

            UIButton button = gameObject.GetComponent<UIButton>();

            switch (itemState)
            {
                case UIScrollItemState.item_Complete:
                    {
                        frame.spriteName = "frame_done";
                        caption_frame.spriteName = "btn_done";
                        // Keeping normalSprite equal to the frame sprite makes the button's idle
                        // look match the state.
                        button.normalSprite = "frame_done";

                        caption.color = new Color(165f / 255f, 225f / 255f, 185f / 255f);

                        //set sign
                        sign.spriteName = "done";
                        sign.enabled = true;
                    }
                    break;

                case UIScrollItemState.item_Open:
                    {
                        frame.spriteName = "frame_base";
                        caption_frame.spriteName = "btn_base";
                        button.normalSprite = "frame_base";

                        caption.color = new Color(232f / 255f, 221f / 255f, 207f / 255f);

                        //set sign
                        sign.enabled = false;
                    }
                    break;

                case UIScrollItemState.item_Close:
                    {
                        frame.spriteName = "frame_dark";
                        caption_frame.spriteName = "btn_dark";
                        button.normalSprite = "frame_dark";

                        caption.color = new Color(115f / 255f, 125f / 255f, 130f / 255f);

                        // Hiding the sign is the only visual difference between Close and Lock.
                        sign.enabled = false;
                    }
                    break;

                case UIScrollItemState.item_Lock:
                    {
                        frame.spriteName = "frame_dark";
                        caption_frame.spriteName = "btn_dark";
                        button.normalSprite = "frame_dark";

                        caption.color = new Color(115f / 255f, 125f / 255f, 130f / 255f);

                        //set sign
                        sign.spriteName = "lock";
                        sign.enabled = true;
                    }
                    break;

                // Hidden uses the same sprites, color and lock sign as Lock, so only GetItemState
                // tells the two apart.
                case UIScrollItemState.item_Hidden:
                    {
                        frame.spriteName = "frame_dark";
                        caption_frame.spriteName = "btn_dark";
                        button.normalSprite = "frame_dark";

                        caption.color = new Color(115f / 255f, 125f / 255f, 130f / 255f);

                        //set sign
                        sign.spriteName = "lock";
                        sign.enabled = true;
                    }
                    break;
            }
        }

        public UIScrollItemState GetItemState()
        {
            return itemState;
        }

        public void SetItemCaption(string strCaption)
        {
            caption.text = strCaption;
        }

        public void SetBackgroundImage(string imgAtlasName, bool bSizeAsInPrefab)
        {
            // Width and height are read before the sprite swap and written back when
            // bSizeAsInPrefab is true, keeping the prefab's size.
            int nWidtw = levelImage.width;
            int nHeight = levelImage.height;
            levelImage.spriteName = imgAtlasName;
            if (bSizeAsInPrefab)
            {
                levelImage.width = nWidtw;
                levelImage.height = nHeight;
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Current item state;
        /// </summary>
        private UIScrollItemState itemState = UIScrollItemState.item_Close;

        /// <summary>
        /// Frame UI element
        /// </summary>
        [SerializeField]
        UISprite frame;

        /// <summary>
        /// Frame caption UI element
        /// </summary>
        [SerializeField]
        UISprite caption_frame;

        /// <summary>
        /// Level image
        /// </summary>
        [UnityEngine.SerializeField]
        UISprite levelImage;

        /// <summary>
        /// Caption element
        /// </summary>
        [UnityEngine.SerializeField]
        UILabel caption;


        /// <summary>
        /// Sign done UI element
        /// </summary>
        [UnityEngine.SerializeField]
        UISprite sign;

        #endregion
    }
}
