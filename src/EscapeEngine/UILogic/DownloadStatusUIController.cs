using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// A pack's download status: one object for each state but the default, and the progress label.
    /// </summary>
    public class DownloadStatusUIController : MonoBehaviour
    {
        public enum DownloadStatus
        {
            state_Default,
            state_Download,
            state_Pause,
            state_Retry
        }

        /// <summary>
        /// Activates the object for that state and deactivates the others; state_Default shows none.
        /// </summary>
        public void SetUIState(DownloadStatus status)
        {
            downloadObject.SetActive(status == DownloadStatus.state_Download);
            pauseObject.SetActive(status == DownloadStatus.state_Pause);
            retryObject.SetActive(status == DownloadStatus.state_Retry);
        }

        public void SetDownloadingValueStatus(int value)
        {
            progressLabel.text = value + "%";
        }

        [SerializeField]
        GameObject downloadObject;

        [SerializeField]
        GameObject pauseObject;

        [SerializeField]
        GameObject retryObject;

        [SerializeField]
        UILabel progressLabel;
    }
}
