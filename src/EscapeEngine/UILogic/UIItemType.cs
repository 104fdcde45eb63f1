/*
 * Component that holds a UIItemTypes value and two boolean flags, with no behavior of its own.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class UIItemType : MonoBehaviour
	{
		public UIItemTypes type;
		public bool isScenePanel;
		public bool isPrefabItem;
	}
}
