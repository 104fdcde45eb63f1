using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// Switches between the menus of a scene; it is GameManager's GameMenuController while it lives.
    /// </summary>
    public class GameMenuController : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] menus;

        private void Awake()
        {
            GameManager.Instance.GameMenuController = this;
        }

        private void OnDestroy()
        {
            if (GameManager.Instance.GameMenuController == this)
                GameManager.Instance.GameMenuController = null;
        }

        /// <summary>
        /// Activates the menu of that name and deactivates the others.
        /// </summary>
        public void MakeTransition(string menuName)
        {
            foreach (GameObject menu in menus)
                menu.SetActive(menu.name == menuName);
        }
    }
}
