// Replacement for the NGUI user-interface library, written from the game's calls: widgets hold
// what a player would see (texts, sprite names, colours), UIGrid really sorts and lays out its
// children, and Localization reads Resources/Localization.csv (columns KEY, English, Korean).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Left;
    public int width = 100;
    public int height = 100;
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int fontSize = 20;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset;
}

public class UIDragScrollView : MonoBehaviour
{
}

/// <summary>Lays out its active children in cells, in the order onCustomSort gives when it is set.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;
    public Comparison<Transform> onCustomSort;

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform) if (t.gameObject.activeSelf) list.Add(t);
        if (onCustomSort != null)
        {
            list = list.OrderBy(t => t, Comparer<Transform>.Create(onCustomSort)).ToList();
            for (int i = 0; i < list.Count; i++) list[i].SetSiblingIndex(i);
        }
        for (int i = 0; i < list.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, list[i].localPosition.z);
        }
    }
}

public static class NGUITools
{
    /// <summary>Takes the object out of its parent at once, then destroys it at the end of the frame.</summary>
    public static void Destroy(UnityEngine.Object obj)
    {
        if (obj is GameObject go) go.transform.parent = null;
        UnityEngine.Object.Destroy(obj);
    }
}

/// <summary>Shows the localized text of its key on the label of its object.</summary>
public class UILocalize : MonoBehaviour
{
    string localizeKey = string.Empty;

    public string key
    {
        get { return localizeKey; }
        set { localizeKey = value; OnLocalize(); }
    }

    void OnEnable() { OnLocalize(); }

    void OnLocalize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(localizeKey)) label.text = Localization.Get(localizeKey);
    }
}

public static class Localization
{
    static Dictionary<string, string[]> table;

    /// <summary>Index of the language UILocalize shows: 0 English, 1 Korean.</summary>
    public static int languageIndex = 0;

    public static Dictionary<string, string[]> dictionary
    {
        get
        {
            if (table == null) table = Read((Resources.Load("Localization") as TextAsset).text);
            return table;
        }
    }

    public static string Get(string key)
    {
        string[] row;
        return dictionary.TryGetValue(key, out row) && languageIndex < row.Length ? row[languageIndex] : key;
    }

    static Dictionary<string, string[]> Read(string csv)
    {
        Dictionary<string, string[]> result = new Dictionary<string, string[]>();
        foreach (List<string> fields in Rows(csv))
        {
            if (fields.Count < 2 || fields[0].Length == 0 || fields[0] == "KEY") continue;
            result[fields[0]] = fields.Skip(1).ToArray();
        }
        return result;
    }

    /// <summary>Splits CSV text into rows of fields; quoted fields may hold commas, quotes ("") and line breaks.</summary>
    static IEnumerable<List<string>> Rows(string csv)
    {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < csv.Length; i++)
        {
            char c = csv[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"') { field.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else field.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
            else if (c == '\n')
            {
                fields.Add(field.ToString().TrimEnd('\r'));
                field.Clear();
                yield return fields;
                fields = new List<string>();
            }
            else field.Append(c);
        }
        if (field.Length > 0 || fields.Count > 0)
        {
            fields.Add(field.ToString());
            yield return fields;
        }
    }
}
