/*
 * Redeems a coupon code typed into the popup and applies its rewards to the user. A click first
 * normalizes the input into a dash-grouped upper-case code, then asks AWSDynamoDB for the coupon.
 * On success the coupon type's rewards are added to the user's currencies, monsters and reward
 * boxes, and the matching menu labels are updated. The user is then saved, and a success popup
 * shows the reward text gathered in CouponRewardListTxt. On failure the input is cleared and a
 * localized notice is shown. The success and failure paths, and ClosePopupCoupon, clear the input
 * and hide this popup.
 */
using System;
using UnityEngine;

public class PopupCoupon : MonoBehaviour
{
    /// <summary>
    /// Holds one line per granted currency or box reward. GetCouponReward empties and fills it, and
    /// PopupCouponRewardSuccess copies it into the success popup, so it must be filled before the
    /// save completes.
    /// </summary>
    public string CouponRewardListTxt = string.Empty;

    public UILabel LabelCouponNum;
    public yWaveSettingMenu WaveMenu;
    public UserInfo User;
    public AWSDynamoDB Awsddb;

    /// <summary>
    /// Reused scratch reference for whichever RewardBoxN scene object is being updated.
    /// </summary>
    private GameObject RewardBoxTemp;
    public UIInput InputCouponNum;

    // Use this for initialization
    private void Start()
    {
        // References are taken from the DB singleton here, so any serialized value in the
        // inspector is replaced at Start.
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void ClickBtnUseCoupon()
    {
        Debug.Log("Start User Coupon Num = " + LabelCouponNum.text);
        // Must run before the request so LabelCouponNum holds the normalized code, which is what
        // gets sent to the server.
        ChangeCouponNum();
        Debug.Log("Change User Coupon Num = " + LabelCouponNum.text);
        Awsddb.DdbGetCoupon(LabelCouponNum.text, GetCouponReward, FailCouponReward);
    }

    /// <summary>
    /// Called by DdbGetCoupon with the coupon's type, which is looked up in the coupon table to
    /// find the reward amounts.
    /// </summary>
    public void GetCouponReward(string couponType)
    {
        Debug.Log("CT10");
        User.ChangeServerState(2);
        CouponRewardListTxt = string.Empty;
        var userCoupon = jAssetBundleMng.MngCouponData.Get(couponType);

        // An unknown type returns here without saving, without showing any popup and without
        // hiding this one.
        if (userCoupon == null)
        {
            Debug.Log("CT11");
            return;
        }
        Debug.Log("CT12");

        // Each reward kind is applied only when its amount is positive: a localized line is added
        // to the reward text, the user's total is raised, and the menu label shows the new total
        // where one exists.
        if (userCoupon.Gold > 0)
        {
            CouponRewardListTxt += string.Format(Localization.dictionary["Get Coupon Amount"][DB.Instance.USER.UserLenguage], Localization.dictionary["Gold"][DB.Instance.USER.UserLenguage], userCoupon.Gold.ToString()) + "\n";
            User.UserHaveProperty.UserGold += userCoupon.Gold;
            WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
        }

        if (userCoupon.SoulStone > 0)
        {
            CouponRewardListTxt += string.Format(Localization.dictionary["Get Coupon Amount"][DB.Instance.USER.UserLenguage], Localization.dictionary["Soulstone"][DB.Instance.USER.UserLenguage], userCoupon.SoulStone.ToString()) + "\n";
            User.UserHaveProperty.UserSoulStone += userCoupon.SoulStone;
            WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
        }

        if (userCoupon.Diamond > 0)
        {
            CouponRewardListTxt += string.Format(Localization.dictionary["Get Coupon Amount"][DB.Instance.USER.UserLenguage], Localization.dictionary["Diamond"][DB.Instance.USER.UserLenguage], userCoupon.Diamond.ToString()) + "\n";
            User.UserHaveProperty.UserDiamond += userCoupon.Diamond;
            WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
        }

        // Treasure points update no label.
        if (userCoupon.Treasure > 0)
        {
            CouponRewardListTxt += string.Format(Localization.dictionary["Get Coupon Amount"][DB.Instance.USER.UserLenguage], Localization.dictionary["Tresure"][DB.Instance.USER.UserLenguage], userCoupon.Treasure.ToString()) + "\n";
            User.UserHaveProperty.UserTreasurePoint += userCoupon.Treasure;
        }

        // Card rewards roll one random monster of the card's grade per card, add it to the owned
        // list, the collected list and the wave menu, and add no line to the reward text.
        if (userCoupon.NormalCard > 0)
        {
            for (var i = 0; i < userCoupon.NormalCard; i++)
            {
                // The counter is raised before the ID is built, so each new monster's ID is the
                // GoogleID followed by a fresh counter value.
                User.UserDatas.MonsterUniqueCnt++;
                var getUnit = jAssetBundleMng.MngMonsterData.GetRandomMonsterCode("Normal");
                var haveMonster = COMMON.UnitCodeToMonsterdata((UNITCODE)getUnit, "R", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());

                User.UserHaveMonsterList.MonsterList.Add(haveMonster);
                User.GettedMonsterListAdd(haveMonster.MonsterCode);
                WaveMenu.AddRestUnits(haveMonster);
            }
        }

        if (userCoupon.UniqueCard > 0)
        {
            for (var i = 0; i < userCoupon.UniqueCard; i++)
            {
                User.UserDatas.MonsterUniqueCnt++;
                var getUnit = jAssetBundleMng.MngMonsterData.GetRandomMonsterCode("Unique");
                var haveMonster = COMMON.UnitCodeToMonsterdata((UNITCODE)getUnit, "R", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());

                User.UserHaveMonsterList.MonsterList.Add(haveMonster);
                User.GettedMonsterListAdd(haveMonster.MonsterCode);
                WaveMenu.AddRestUnits(haveMonster);
            }
        }

        if (userCoupon.ArtifactCard > 0)
        {
            for (var i = 0; i < userCoupon.ArtifactCard; i++)
            {
                User.UserDatas.MonsterUniqueCnt++;
                var getUnit = jAssetBundleMng.MngMonsterData.GetRandomMonsterCode("Artifact");
                var haveMonster = COMMON.UnitCodeToMonsterdata((UNITCODE)getUnit, "R", User.UserDatas.GoogleID + User.UserDatas.MonsterUniqueCnt.ToString());

                User.UserHaveMonsterList.MonsterList.Add(haveMonster);
                User.GettedMonsterListAdd(haveMonster.MonsterCode);
                WaveMenu.AddRestUnits(haveMonster);
            }
        }

        // Each box kind maps to a fixed scene object and button slot: Normal to RewardBox1 and
        // index 0, Rare to RewardBox2 and 1, Unique to RewardBox3 and 2, Artifact to RewardBox4
        // and 3.
        if (userCoupon.NormalBox > 0)
        {
            CouponRewardListTxt += string.Format(Localization.dictionary["Get Coupon Box"][DB.Instance.USER.UserLenguage], Localization.dictionary["Normal"][DB.Instance.USER.UserLenguage], userCoupon.NormalBox.ToString()) + "\n";
            User.UserHaveRewardBoxCnt.NormalBoxCnt += userCoupon.NormalBox;

            // Looked up by name at reward time, so the reward box objects must exist and be active
            // in the scene.
            RewardBoxTemp = GameObject.Find("RewardBox1");
            RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.NormalBoxCnt.ToString();
            RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.NormalBoxCnt;

            FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[0].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
        }

        if (userCoupon.RareBox > 0)
        {
            CouponRewardListTxt += string.Format(Localization.dictionary["Get Coupon Box"][DB.Instance.USER.UserLenguage], Localization.dictionary["Rare"][DB.Instance.USER.UserLenguage], userCoupon.RareBox.ToString()) + "\n";
            User.UserHaveRewardBoxCnt.RareBoxCnt += userCoupon.RareBox;
            RewardBoxTemp = GameObject.Find("RewardBox2");
            RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.RareBoxCnt.ToString();
            RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.RareBoxCnt;

            FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[1].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
        }

        if (userCoupon.UniqueBox > 0)
        {
            CouponRewardListTxt += string.Format(Localization.dictionary["Get Coupon Box"][DB.Instance.USER.UserLenguage], Localization.dictionary["Unique"][DB.Instance.USER.UserLenguage], userCoupon.UniqueBox.ToString()) + "\n";
            User.UserHaveRewardBoxCnt.UniqueBoxCnt += userCoupon.UniqueBox;
            RewardBoxTemp = GameObject.Find("RewardBox3");
            RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
            RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;

            FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
        }

        if (userCoupon.ArtifactBox > 0)
        {
            CouponRewardListTxt += string.Format(Localization.dictionary["Get Coupon Box"][DB.Instance.USER.UserLenguage], Localization.dictionary["Artifact"][DB.Instance.USER.UserLenguage], userCoupon.ArtifactBox.ToString()) + "\n";
            User.UserHaveRewardBoxCnt.ArtifactBoxCnt += userCoupon.ArtifactBox;

            RewardBoxTemp = GameObject.Find("RewardBox4");
            RewardBoxTemp.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
            RewardBoxTemp.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;

            FindObjectOfType<RewardBoxSettingMenu>().RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
        }

        // Rewards are applied locally before the save. Only a successful save leads to the success
        // popup. A failed save goes to the shared default handler.
        Awsddb.DdbSaveUserInfo(PopupCouponRewardSuccess, Awsddb.DDbDefaultFail, false);
    }

    public void PopupCouponRewardSuccess()
    {
        User.ChangeServerState(2);

        InputCouponNum.value = string.Empty;
        LabelCouponNum.text = Localization.dictionary["InputCoupon"][User.UserLenguage];

        // The popup is parented under the scene object named Crft, and its scale and position are
        // set after parenting so it sits in front at unit size.
        var tempObj = Instantiate(Resources.Load("UI/PopupCouponSuccess")) as GameObject;
        tempObj.transform.parent = GameObject.Find("Crft").transform;
        tempObj.transform.localScale = Vector3.one;
        tempObj.transform.localPosition = new Vector3(0, 0, -300);

        var tempScript = tempObj.GetComponent<PopupCouponSuccess>();
        tempScript.LabelCouponReward.text = CouponRewardListTxt;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Receives the server's failure reason. "NoCoupon" and "UsedCoupon" get localized messages,
    /// and any other value shows the literal text Error.
    /// </summary>
    public void FailCouponReward(string sFail)
    {
        User.ChangeServerState(2);

        InputCouponNum.value = string.Empty;
        LabelCouponNum.text = Localization.dictionary["InputCoupon"][User.UserLenguage];

        var sFailMessage = string.Empty;

        if (sFail == "NoCoupon")
        {
            sFailMessage = Localization.dictionary["CouponFail"][User.UserLenguage];
        }
        else if (sFail == "UsedCoupon")
        {
            sFailMessage = Localization.dictionary["CouponFail2"][User.UserLenguage];
        }
        else
        {
            sFailMessage = "Error";
        }

        var tempObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        var tempScript = tempObj.GetComponent<PopupCommonNotice>();
        tempScript.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        tempScript.LabelDescript.text = sFailMessage;
        tempObj.transform.parent = GameObject.Find("Crft").transform;
        tempObj.transform.localScale = Vector3.one;
        tempObj.transform.localPosition = new Vector3(0, 0, -300);

        gameObject.SetActive(false);
    }

    public void ClosePopupCoupon()
    {
        InputCouponNum.value = string.Empty;
        LabelCouponNum.text = Localization.dictionary["InputCoupon"][User.UserLenguage];

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the code to send from the raw input. Spaces are removed first. Input with no dashes
    /// and at least 16 other characters is cut to its first 16 characters in four dash-separated
    /// groups of four. All other input keeps its characters and dashes. The result is upper-cased
    /// and written back to both the input and the label.
    /// </summary>
    public void ChangeCouponNum()
    {
        var tempUseCouponText = InputCouponNum.value;
        var tempUseCouponText2 = string.Empty;
        for (var i = 0; i < tempUseCouponText.Length; i++)
        {
            if (tempUseCouponText[i] != ' ')
            {
                tempUseCouponText2 += tempUseCouponText[i];
            }
        }

        tempUseCouponText = tempUseCouponText2;

        var totalCnt = 0;

        // Because spaces are already gone, this counts every character that is not a dash.
        for (var i = 0; i < tempUseCouponText.Length; i++)
        {
            if (tempUseCouponText[i] != '-')
            {
                totalCnt++;
            }
        }

        var dashCnt = 0;
        for (var i = 0; i < tempUseCouponText.Length; i++)
        {
            if (tempUseCouponText[i] == '-')
            {
                dashCnt++;
            }
        }

        var tempText1 = string.Empty;
        var tempText2 = string.Empty;
        var tempText3 = string.Empty;
        var tempText4 = string.Empty;

        // Example: "abcd efgh ijkl mnop1" becomes "abcdefghijklmnop1" with 17 characters and no
        // dash, so it is split into "abcd-efgh-ijkl-mnop" and the trailing 1 is dropped. Input
        // that already has a dash, or that has fewer than 16 characters, skips this branch.
        if (totalCnt >= 16 && dashCnt == 0)
        {
            // With totalCnt at least 16 and no dashes, the length is at least 16, so all four of
            // these checks pass.
            if (tempUseCouponText.Length >= 4)
            {
                for (var j = 0; j < 4; j++)
                {
                    tempText1 += tempUseCouponText[j];
                }
            }

            if (tempUseCouponText.Length >= 8)
            {
                for (var k = 4; k < 8; k++)
                {
                    tempText2 += tempUseCouponText[k];
                }
            }

            if (tempUseCouponText.Length >= 12)
            {
                for (var l = 8; l < 12; l++)
                {
                    tempText3 += tempUseCouponText[l];
                }
            }

            if (tempUseCouponText.Length >= 16)
            {
                for (var m = 12; m < 16; m++)
                {
                    tempText4 += tempUseCouponText[m];
                }
            }

            tempUseCouponText = tempText1 + "-" + tempText2 + "-" + tempText3 + "-" + tempText4;
        }

        tempUseCouponText = tempUseCouponText.ToUpper(); //코드 문자 카피 붙여넣기를 위해서

        InputCouponNum.value = tempUseCouponText;
        LabelCouponNum.text = tempUseCouponText;
    }
}
