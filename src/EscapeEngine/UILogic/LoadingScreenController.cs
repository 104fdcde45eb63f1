using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// Keeps the loading alert over the level load and removes it once the level has loaded.
    /// </summary>
    public class LoadingScreenController : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        private void OnLevelWasLoaded(int level)
        {
            Destroy(gameObject);
        }
    }
}
