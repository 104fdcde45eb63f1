// Stand-in for the NGUI user-interface plug-in: widgets, button and localization as plain
// components that draw nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;
    }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>
    /// Both anchors are taken from the same edge of the target, so an enabled widget's height becomes
    /// the distance between them. A disabled widget is not updated.
    /// </summary>
    public void UpdateAnchors()
    {
        if (enabled)
            height = topAnchor.absolute - bottomAnchor.absolute;
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public static class Localization
{
    private static Dictionary<string, string> values;

    /// <summary>
    /// The value from the Localization text asset in Resources (a "KEY,English" header row, then
    /// "key,value" rows); an unknown key comes back as itself.
    /// </summary>
    public static string Get(string key)
    {
        if (values == null)
        {
            TextAsset asset = (TextAsset)Resources.Load("Localization", typeof(TextAsset));
            values = asset.text.Split('\n').Skip(1).Where(line => line.Contains(','))
                .ToDictionary(line => line.Substring(0, line.IndexOf(',')), line => line.Substring(line.IndexOf(',') + 1).Trim());
        }
        string value;
        return values.TryGetValue(key, out value) ? value : key;
    }
}
