using UnityEngine;

public class yTopmenuPanel : MonoBehaviour
{
    public float MenuWidth = 720f;
    public yWaveSettingMenu WaveManager;

    void Start()
    {
        MenuSetPosition(PlayerPrefs.GetInt("GK_LAST_MENU_INDEX", 1));
    }

    // Slides the top menu strip so the menu at index is in view; index 1 is the deck screen.
    public void MenuSetPosition(int index)
    {
        transform.localPosition = new Vector3(-MenuWidth * index, transform.localPosition.y, transform.localPosition.z);
        WaveManager.IsFocus = index == 1;
    }
}
