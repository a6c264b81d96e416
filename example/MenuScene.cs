using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// Does the Unity host's part for the menu scene: builds the objects the scene would hold from
/// MenuScene.prefab, wires the references a scene file would hold, loads the player's data and
/// the game's tables (the work of the scenes before this one), then starts the scene.
/// </summary>
public static class MenuScene
{
    /// <summary>Frames after which the wave menu has its decks on screen (data, a one-second wait, then CreateWave).</summary>
    public const int StartFrames = 40;

    public static GameObject Build(string playerFile)
    {
        PlayerLoop.Reset();
        string here = AppContext.BaseDirectory;
        GameObject template = Prefabs.Parse(File.ReadAllLines(Path.Combine(here, "MenuScene.prefab")), "MenuScene");
        GameObject menu = UnityEngine.Object.Instantiate(template) as GameObject;
        menu.name = "Menu";

        Wire(menu);

        DB db = menu.GetComponentInChildren<DB>(true);
        db.USER = JsonMapper.ToObject<UserInfo>(File.ReadAllText(playerFile));
        db.USER.LoadContentsObj = Child(menu, "LoadingContents");
        Localization.languageIndex = db.USER.UserLenguage;
        db.AWSDDB.CreateTables();
        jAssetBundleMng.Instance.Init();

        menu.SetActive(true);
        return menu;
    }

    /// <summary>Finds an object of the scene by name, inactive ones too.</summary>
    public static GameObject Child(GameObject root, string name)
    {
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            if (t.gameObject.name == name) return t.gameObject;
        return null;
    }

    static void Wire(GameObject menu)
    {
        Component[] all = menu.GetComponentsInChildren<Component>(true);
        foreach (Component c in all)
        {
            if (!(c is MonoBehaviour)) continue;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type ft = f.FieldType;
                if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
                if (ft == typeof(AudioClip)) { f.SetValue(c, AudioClip.Create(f.Name, 1, 1, 44100, false)); continue; }
                // A field takes the one object of its name below its component's object ...
                GameObject named = Unique(c.gameObject, f.Name);
                if (named != null)
                {
                    if (ft == typeof(GameObject)) f.SetValue(c, named);
                    else if (typeof(Component).IsAssignableFrom(ft)) f.SetValue(c, named.GetComponent(ft));
                    else if (ft == typeof(GameObject[]))
                    {
                        GameObject[] items = new GameObject[named.transform.childCount];
                        for (int i = 0; i < items.Length; i++) items[i] = named.transform.GetChild(i).gameObject;
                        f.SetValue(c, items);
                    }
                    continue;
                }
                // ... or the one component of its type in the whole scene.
                if (typeof(Component).IsAssignableFrom(ft))
                {
                    List<Component> ofType = new List<Component>();
                    foreach (Component x in all) if (ft.IsInstanceOfType(x)) ofType.Add(x);
                    if (ofType.Count == 1) f.SetValue(c, ofType[0]);
                }
            }
        }

        yWaveSettingMenu wave = menu.GetComponentInChildren<yWaveSettingMenu>(true);
        wave.InputObj = wave.IconSubMenu.gameObject;
        foreach (UnitSocat socket in menu.GetComponentsInChildren<UnitSocat>(true)) socket.IconSubMenuObj = wave.IconSubMenu.gameObject;
        foreach (UIBtn button in menu.GetComponentsInChildren<UIBtn>(true)) button.SendObj = wave.gameObject;
        menu.GetComponentInChildren<UnitBookIcon>(true).BookHeroInfoObj = Child(menu, "BookHeroInfoObj");
        menu.GetComponentInChildren<PopupDefault>(true).TextContents = "Welcome back, commander!";

        yBGMList bgm = menu.GetComponentInChildren<yBGMList>(true);
        bgm.Dungeon = Clips("DungeonBGM", 2);
        bgm.EndlessBattle = Clips("EndlessBGM", 2);
        bgm.PVP = Clips("PvpBGM", 2);
        bgm.PlayEffectSounds = Clips("Effect", 5);

        // The line of sight runs from TargetB to TargetA across the obstacle; the other box stands off the line.
        yVisibleTest visible = menu.GetComponentInChildren<yVisibleTest>(true);
        visible.TargetA.localPosition = new Vector3(0, 0, 10);
        visible.Target = 1 << 8;
        Child(menu, "Obstacle").layer = 8;
        Child(menu, "Obstacle").transform.localPosition = new Vector3(0, 0, 5);
        Child(menu, "OffLine").layer = 8;
        Child(menu, "OffLine").transform.localPosition = new Vector3(5, 0, 5);

        UserDungeon dungeon = menu.GetComponentInChildren<UserDungeon>(true);
        dungeon.DungeonInfo = JsonMapper.ToObject<DungeonWaveData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dungeon.json")));
    }

    static GameObject Unique(GameObject root, string name)
    {
        GameObject found = null;
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            if (t.gameObject == root || t.gameObject.name != name) continue;
            if (found != null) return null;
            found = t.gameObject;
        }
        return found;
    }

    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = AudioClip.Create(name + i, 1, 1, 44100, false);
        return clips;
    }
}
