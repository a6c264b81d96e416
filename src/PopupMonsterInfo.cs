/*
 * Popup for one monster's details: its buttons pass divide and upgrade requests to the wave
 * settings menu, and its close button only hides the popup.
 */
using UnityEngine;

public class PopupMonsterInfo : MonoBehaviour
{
    public yWaveSettingMenu WaveManager;

    public GameObject DividBtnObj;
    public GameObject UpgradeBtnObj;
    public UILabel LabelUseSoulStone;

    public void OnDivide()
    {
        WaveManager.DivideMonster(gameObject);
    }

    public void OnUpgrade()
    {
        // The upgrade targets the icon of the SelectUseMonster panel, not this popup.
        WaveManager.UpradeMonster(WaveManager.SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectIcon.gameObject);

        // Reopens the popup with the same data so the upgraded values show; the in-deck flag
        // passed back is the opposite of whether the divide button is visible.
        WaveManager.OpenMonsterInfoPopup(WaveManager.MonsterInfoData, WaveManager.InputHaveMonData, !DividBtnObj.activeSelf);
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
