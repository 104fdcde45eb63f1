using System.Collections.Generic;
using System.Reflection;
using EscapeEngine;
using EscapeEngine.UILogic;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for a test: each test starts on an empty scene with a new game, and builds,
/// wires and activates its objects as a scene would.
/// </summary>
public abstract class HostTest
{
    protected HostTest()
    {
        Application.LoadLevel("Test");
        UnityEngine.Object.Destroy(GameManager.Instance.gameObject);
        typeof(PackConfigManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (FieldInfo billingEvent in typeof(GoogleIABManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            billingEvent.SetValue(null, null);
        ((HashSet<string>)typeof(GoogleIAB).GetField("bought", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        Screen.SetResolution(2048, 1536, true);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>
    /// An inactive object with one component, as a scene holds it before it is activated.
    /// </summary>
    protected static T Make<T>(string name) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    protected static void Activate(params Component[] components)
    {
        foreach (Component component in components)
            component.gameObject.SetActive(true);
    }

    /// <summary>
    /// A scene's GameMenuController over menus of these names.
    /// </summary>
    protected static GameObject[] MakeMenus(params string[] names)
    {
        GameObject[] menus = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
            menus[i] = new GameObject(names[i]);
        GameMenuController controller = Make<GameMenuController>("GameMenu");
        controller.SetField("menus", menus);
        Activate(controller);
        return menus;
    }
}
