/*
 * Sets the look of a bonus pack tile from a UIPackState: caption text and colors, frame and title
 * sprites, the button's normal sprite, a sign sprite and a download status widget. On Start, the
 * purchase type maps to a pack index from 1 to 3, and that pack's config picks the purchased or
 * the locked look; any other purchase type leaves the state unset. The download states only hide
 * the caption and sign and switch the download widget. Progress values are passed straight to the
 * download widget.
 */
using EscapeEngine;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class PackUIController : MonoBehaviour 
    {
        public void SetPackState(UIPackState newState)
        {
            // The state is stored before any visual change, so GetPackState reports it even for a
            // value the switch does not handle.
            packState = newState;

            Debug.Log(string.Format("PackUIController SetPackState {0}:{1}", newState, purchaseType));

            // The button's normalSprite is kept equal to the frame sprite so the button's idle
            // look matches the chosen state.
            UIButton button = gameObject.GetComponent<UIButton>();

            switch (newState)
            {
                case UIPackState.pack_Lock:
                    {
                        // Only the three pack purchase types get a localized caption; any other
                        // type keeps the caption text it already had.
                        switch (purchaseType)
                        {
                            case PurchaseIDType.Pack1:
                                {
                                    caption.text = Localization.Get("bonus_pack_1");
                                    break;
                                }
                            case PurchaseIDType.Pack2:
                                {
                                    caption.text = Localization.Get("bonus_pack_2");
                                    break;
                                }
                            case PurchaseIDType.Pack3:
                                {
                                    caption.text = Localization.Get("bonus_pack_3");
                                    break;
                                }
                        }

                        caption.enabled = true;
                        // Resets the download widget to its default state, so a tile that leaves a
                        // download state shows no download controls.
                        downloadController.SetUIState(DownloadStatusUIController.DownloadStatus.state_Default);

                        frame.spriteName = "frame_base";
                        frame_title.spriteName = "btn_base";
                        button.normalSprite = "frame_base";

                        frame_title.color = Color.white;

                        // Colors are written as 0–255 components divided by 255 to get the 0–1
                        // range Color expects, e.g. 232/255 ≈ 0.91.
                        caption.color = new Color(232f / 255f, 221f / 255f, 207f / 255f);

                        sign.enabled = false;
                    }
                    break;

                case UIPackState.pack_Purchased:
                    {
                        caption.text = Localization.Get("purchased");
                        caption.enabled = true;

                        downloadController.SetUIState(DownloadStatusUIController.DownloadStatus.state_Default);

                        frame.spriteName = "frame_done";
                        frame_title.spriteName = "btn_done";
                        button.normalSprite = "frame_done";

                        frame_title.color = new Color(196f / 255f, 242f / 255f, 206f / 255f);
                        // 165 and 185 are integer literals, but dividing by 255f still gives
                        // floating-point results of about 0.65 and 0.73.
                        caption.color = new Color(165 / 255f, 225f / 255f, 185 / 255f);

                        sign.enabled = true;
                    }
                    break;
                case UIPackState.pack_Downloading:
                    {
                        // Frame sprites and colors are not touched here, so they stay as the
                        // previous state left them.
                        caption.enabled = false;
                        sign.enabled = false;
                        downloadController.SetUIState(DownloadStatusUIController.DownloadStatus.state_Download);
                    }
                    break;

                case UIPackState.pack_PauseDownloading:
                    {
                        caption.enabled = false;
                        sign.enabled = false;
                        downloadController.SetUIState(DownloadStatusUIController.DownloadStatus.state_Pause);
                    }
                    break;

                case UIPackState.pack_FailDownloading:
                    {
                        caption.enabled = false;
                        sign.enabled = false;
                        downloadController.SetUIState(DownloadStatusUIController.DownloadStatus.state_Retry);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the downloading progress.
        /// </summary>
        /// <param name="value">Value.</param>
        public void SetDownloadingProgress(int value)
        {
            // No range check is made here; the value is passed on unchanged.
            downloadController.SetDownloadingValueStatus(value);
        }

        public UIPackState GetPackState()
        {
            return packState;
        }

        public void SetCaption(string strCaption)
        {
            caption.text = strCaption;
        }

        private void SetBackgroundImage(string imgAtlasName, bool bSizeAsInPrefab)
        {
            // The size is read before the sprite swap, so it can be written back when
            // bSizeAsInPrefab is true and the prefab's size is kept.
            int nWidtw = packImage.width;
            int nHeight = packImage.height;
            packImage.spriteName = imgAtlasName;
            if (bSizeAsInPrefab)
            {
                packImage.width = nWidtw;
                packImage.height = nHeight;
            }
        }

        private void Start()
        {
            // nIndex stays 0 for any purchase type other than the three packs, and in that case no
            // state is set at all.
            int nIndex = 0;

            switch (purchaseType)
            {
                case PurchaseIDType.Pack1:
                    {
                        nIndex = 1;
                        break;
                    }

                case PurchaseIDType.Pack2:
                    {
                        nIndex = 2;
                        break;
                    }
                case PurchaseIDType.Pack3:
                    {
                        nIndex = 3;
                        break;
                    }
            }

            if (nIndex > 0)
            {
                Debug.Log(string.Format("PackUIController: {0} IsPackOpen: {1}", purchaseType.ToString(), PackConfigManager.Instance.GetPackByIndex(nIndex).IsPackOpen.ToString()));

                // For example, Pack2 gives index 2, and pack 2's IsPackOpen then picks purchased
                // when true or locked when false.
                if (PackConfigManager.Instance.GetPackByIndex(nIndex).IsPackOpen)

                {
                    SetPackState(UIPackState.pack_Purchased);
                }
                else
                {
                    SetPackState(UIPackState.pack_Lock);
                }
            }

        }

        // Sprite BG
        [SerializeField]
        UISprite frame;

        // Sprite Title BG
        [SerializeField]
        UISprite frame_title;

        /// <summary>
        /// Shown only in the purchased state; every other handled state hides it.
        /// </summary>
        [SerializeField]
        UISprite sign;

        // Sprite PackImage
        [UnityEngine.SerializeField]
        public UISprite packImage;

        // Caption level
        [UnityEngine.SerializeField]
        public UILabel caption;

        // Texture sprite
        [UnityEngine.SerializeField]
        public UISprite texture;

        /// <summary>
        /// Receives the download state from each SetPackState branch and the progress value from
        /// SetDownloadingProgress.
        /// </summary>
        [UnityEngine.SerializeField]
        DownloadStatusUIController downloadController;


        /// <summary>
        /// Set in the Inspector; it picks the locked caption and the pack index that Start reads.
        /// </summary>
        public PurchaseIDType purchaseType;

        /// <summary>
        /// Holds the last state passed to SetPackState; until then it holds the enum's default
        /// value.
        /// </summary>
        private UIPackState packState;
    }

}
