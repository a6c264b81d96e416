/*
 * Unit icon in the wave settings screen, used both in the inventory and in deck slots. A click
 * goes one of three ways depending on the manager's mode. In breakdown mode it toggles the icon in
 * the breakdown list, and in compound mode it adds the card to the compound list or removes it.
 * Otherwise it opens the one shared submenu at the icon, which then reads MyData, HaveMonsterData,
 * Owner and MenuType from this icon.
 */
using UnityEngine;

public class yUnitIcon : MonoBehaviour
{
    public yIconSubMenu MyMenu;
    public int Number;
    /// <summary>
    /// -1 for icons outside a deck; otherwise the submenu passes it on as the slot a move starts
    /// from and as the slot to remove.
    /// </summary>
    public int Owner;
    public yWaveSettingMenu MyManager;
    public MonsterData MyData;
    public HaveMonster HaveMonsterData;
    public yIconSubMenu.SUBMENUTYPE MenuType;

    public UISprite MyIcon;
    public UILabel MyNameLabel;
    public UILabel MyLevelLabel;
    public UILabel MyRankLabel;
    public UISprite MyRankSprite;
    public UILabel MyCostLabel;
    public UISprite MyGrade;

    public bool IsCurrentInDeck = false;
    public GameObject IndeckTicker1;
    public GameObject IndeckTicker2;

    public bool IsSelectDecomp = false;
    public GameObject MyDecomp;
    public bool IsSelectCompound = false;

    public void MenuClick()
    {
        // Breakdown and compound picks apply to inventory icons and compound slot copies (Owner -1).
        if (Owner == -1 && MyManager.IsDecomposition == true)
        {
            // A second click on a marked icon undoes the first, so the list and the marker stay in
            // step.
            if (IsSelectDecomp == true)
            {
                IsSelectDecomp = false;
                MyDecomp.SetActive(false);
                MyManager.DivideUnitIconList.Remove(gameObject);
            }
            else
            {
                IsSelectDecomp = true;
                MyDecomp.SetActive(true);
                MyManager.DivideUnitIconList.Add(gameObject);
            }

            return;
        }

        if (Owner == -1 && MyManager.IsCompound == true && (MyManager.IsCompoundNormal == true || MyManager.IsCompoundUnique == true))
        {
            // While a compound is running, the selection cannot change.
            if (MyManager.IsCompoundStart == true)
                return;

            if (IsSelectCompound == true)
            {
                // Matches by unique number and removes only the first entry found, then hands the
                // icon to the manager to drop from the compound slots.
                for (int i = 0; i < MyManager.CompoundUnitIconListD.Count; ++i)
                {
                    if (MyManager.CompoundUnitIconListD[i].GetComponent<yUnitIcon>().HaveMonsterData.MonsterUniqueNum == HaveMonsterData.MonsterUniqueNum)
                    {
                        MyManager.CompoundUnitIconListD.RemoveAt(i);
                        break;
                    }
                }

                MyManager.RemoveCompoundMonster(gameObject);

                return;
            }

            // Normal mode accepts only Normal cards, and unique mode only Unique ones; any other
            // grade shows the mismatch popup.
            string grade = MyManager.IsCompoundNormal == true ? "Normal" : "Unique";

            if (MyData.Grade != grade)
            {
                MyManager.ShowPopupUnfairCompoundCard();
                return;
            }

            // Full slots take no more cards.
            if ((MyManager.IsCompoundNormal == true && MyManager.CompoundNormalListNum > 4) ||
                (MyManager.IsCompoundUnique == true && MyManager.CompoundUniqueListNum > 2))
                return;

            IsSelectCompound = true;
            // MyDecomp also marks a card picked for compounding.
            MyDecomp.SetActive(true);
            MyManager.CompoundUnitIconListD.Add(gameObject);
            MyManager.AddCompoundMonster(gameObject);

            return;
        }

        // A new icon's menu drops a placement or move still waiting for a socket.
        MyManager.InputMoveSocetNum = -1;
        MyManager.OnInputSocet(false);

        // Moves the shared submenu onto this icon and points it here, so its buttons act on this
        // icon's data.
        MyMenu.gameObject.SetActive(true);
        MyMenu.transform.position = transform.position;
        MyMenu.MyIcon = this;
        MyManager.InputGameObj = gameObject;
    }
}
