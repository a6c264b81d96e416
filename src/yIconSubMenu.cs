using UnityEngine;

public class yIconSubMenu : MonoBehaviour
{
    public enum SUBMENUTYPE { USE, REMOVE }

    public yUnitIcon MyIcon;

    // Inventory icon: the sockets wait for a click, which places the unit (UnitSocat.OnAddWaveDeck).
    public void OnUse()
    {
        if (MyIcon.MenuType != SUBMENUTYPE.USE)
            return;

        MyIcon.MyManager.OnWaveInputState(MyIcon.MyData, MyIcon.HaveMonsterData, true, false);
    }

    // Deck icon: the sockets wait for a click, which moves or swaps the unit there.
    public void OnMove()
    {
        if (MyIcon.MenuType != SUBMENUTYPE.REMOVE)
            return;

        MyIcon.MyManager.InputMoveSocetNum = MyIcon.Owner;
        MyIcon.MyManager.OnWaveInputState(MyIcon.MyData, MyIcon.HaveMonsterData, true, false);
    }

    public void OnRemove()
    {
        if (MyIcon.MenuType != SUBMENUTYPE.REMOVE)
            return;

        MyIcon.MyManager.OnRemoveWave(DB.Instance.USER.UserCurrentSettingWaveNum, MyIcon.Owner);

        gameObject.SetActive(false);
    }

    // Unit panel (SelectUseMonster, or SelectTimer for a timer card).
    public void OnInfo()
    {
        MyIcon.MyManager.OnWaveInputState(MyIcon.MyData, MyIcon.HaveMonsterData, false, true);
    }

    // Info popup with breakdown and upgrade; the submenu stays open behind it.
    public void OnMonsterInfo()
    {
        MyIcon.MyManager.OpenMonsterInfoPopup(MyIcon.MyData, MyIcon.HaveMonsterData, MyIcon.IsCurrentInDeck);
    }

    public void OnClose()
    {
        MyIcon = null;
        gameObject.SetActive(false);
    }
}
