/*
 * Fills a grid with one item per entry in the csCrossShock ad list found on the DB object. Start
 * takes the user, database and csCrossShock references from the DB singleton and starts
 * CreateCrossShockItem. That coroutine builds each item from the entry's texture, name,
 * description and app key, and repositions the grid once every entry is placed.
 */
using System.Collections;
using UnityEngine;

public class PopupCrossShock : MonoBehaviour
{
    public UserInfo User;
    public AWSDynamoDB Awsddb;

    public csCrossShock MngCrossShock;

    public GameObject CrossShockGridObj;

    // Use this for initialization
    private void Start()
    {
        Debug.Log("HHHHHHHHHH Start Popup Cross Shock");
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;
        MngCrossShock = DB.Instance.gameObject.GetComponent<csCrossShock>();

        StartCoroutine(CreateCrossShockItem());
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public IEnumerator CheckCrossShockSetting()
    {
        Debug.Log("HHHHHHHHHHHHHHHHHHHHHHHHH User.IsCrossAdsSetting = " + User.IsCrossAdsSetting);
        if (User.IsCrossAdsSetting)
        {
            Debug.Log("HHHHHHHHHHHHHHHHHHHHHHHHH yield return CheckCrossShockSetting");
            DownCrossShockList();
            yield return null;
        }
    }

    public void DownCrossShockList()
    {
    }

    public IEnumerator CreateCrossShockItem()
    {
        Debug.Log("HHHHHHHHHHHHHHHHHHHHHHHHH yield return CreateCrossShockItem");
        Debug.Log("HHHHHHHHHHHHHHHHHHHHH Create Cross Ads Item Cnt = " + MngCrossShock.AdList.Count);
        var i = 0;
        // The index advances only when an item is created, so an entry whose texture is still null
        // is checked again on each following frame until the texture is set.
        while (i < MngCrossShock.AdList.Count)
        {
            if (MngCrossShock.AdList[i].Texture == null)
            {
                Debug.Log("Cross Shock Texture = null");
                yield return null;
            }
            else
            {
                Debug.Log("Cross Shock Texture = exist");
                var obj = Instantiate(Resources.Load("UI/CrossShockItem")) as GameObject;
                obj.transform.parent = CrossShockGridObj.transform;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = new Vector3(0, 0, -10);

                var tempScript = obj.GetComponent<CrossShockItem>();
                tempScript.TextureIcon.mainTexture = MngCrossShock.AdList[i].Texture;
                tempScript.LabelCName.text = MngCrossShock.AdList[i].Name;
                tempScript.LabelCDesc.text = MngCrossShock.AdList[i].Introduce;
                tempScript.CrossShockAppKey = MngCrossShock.AdList[i].AppKey;
                // Each item gets the shared manager so it can act on its own app key.
                tempScript.MngCrossShock = MngCrossShock;
                i++;
            }
        }

        // Runs only after every entry has an item, so the grid is laid out once, with all items in
        // place.
        CrossShockGridObj.GetComponent<UIGrid>().Reposition();
    }

    public void ClosePopupCrossShock()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Adds ten items filled with no ad data, then lays out the grid.
    /// </summary>
    public void TestCreateCrossShockItem()
    {
        for (var i = 0; i < 10; i++)
        {
            var obj = Instantiate(Resources.Load("UI/CrossShockItem")) as GameObject;
            obj.transform.parent = CrossShockGridObj.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, -10);
        }

        CrossShockGridObj.GetComponent<UIGrid>().Reposition();
    }
}
