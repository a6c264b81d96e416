using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's menu scene with the example player and runs it until the decks are shown.</summary>
public static class Scene
{
    public static GameObject Start()
    {
        Debug.verbose = false;
        GameObject menu = MenuScene.Build(Path.Combine(System.AppContext.BaseDirectory, "player.json"));
        PlayerLoop.Step(MenuScene.StartFrames);
        return menu;
    }

    public static UserInfo User { get { return DB.Instance.USER; } }
    public static yWaveSettingMenu Wave { get { return Object.FindObjectOfType<yWaveSettingMenu>(); } }

    /// <summary>The description of the newest notice popup in the scene, or null.</summary>
    public static string Notice()
    {
        PopupCommonNotice[] all = Object.FindObjectsOfType<PopupCommonNotice>();
        return all.Length == 0 ? null : all[all.Length - 1].LabelDescript.text;
    }

    public static string Text(string key) { return Localization.dictionary[key][0]; }
}
