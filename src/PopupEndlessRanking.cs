/*
 * Shows the endless-battle top-ranker list. GetEndlessRankerData copies User and Awsddb from
 * DB.Instance on its first call and asks DynamoDB for the top rankers, with
 * CreateEndlessRankingList as the success callback. That callback resets the scroll-state fields,
 * builds up to 12 PvpRankerItem rows under GridEndlessRanker from User.UserEndlessTopRankerData,
 * and repositions the grid. ExitEndlessRankingList destroys the rows, returns the drag panel to
 * its start, and hides the popup.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class PopupEndlessRanking : MonoBehaviour {

	public UserInfo User;
	public AWSDynamoDB Awsddb;
	public UIGrid GridEndlessRanker;
    public bool FirstStart = false;
	public GameObject TopEndlessRankerToDragObj;

	// 스크롤 뷰 연산
	public float LastYpos = 0;
	public int DownScrollRankingIdx = 0;
	public List<GameObject> EndlessScrollList = new List<GameObject>();
	public int FirstNum = 0, SecondNum = 1, LastNum = 11;
	public bool IsAbleDownScroll = false;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}


	//Send Start 05.28
	public void GetEndlessRankerData()
	{
		// Set User Info
        if (FirstStart == false)
        {
            User = DB.Instance.USER;
            Awsddb = DB.Instance.AWSDDB;
            FirstStart = true;
        }

        Awsddb.DdbGetEndlessTopRanker(CreateEndlessRankingList, Awsddb.DDbDefaultFail);
    }
	
	public void CreateEndlessRankingList()
	{

		// Scroll state returns to its initial values on every rebuild.
		LastYpos = 0;
		DownScrollRankingIdx = 0;

		FirstNum = 0;
		SecondNum = 1;
		LastNum = 11;
		IsAbleDownScroll = false;

		User.ChangeServerState(2);
		// 순위표 리스트 생성
		int UserEndlessRankingCount = User.UserEndlessTopRankerData.Count;
		
		// 처음 리스트 생성은 딱 12개만 받아옴
		if(UserEndlessRankingCount >= 12)
		{
			// At most 12 rows are built, however many rankers the server returned.
			UserEndlessRankingCount = 12;
		}
		
		for(int i = 0; i < UserEndlessRankingCount; i++)
		{
			GameObject PvpRankerItemObj = Instantiate(Resources.Load("UI/PvpRankerItem")) as GameObject;
			PvpRankerItem MyPvpRankerItem = PvpRankerItemObj.GetComponent<PvpRankerItem>();
            PvpRankerItemObj.transform.parent = this.GridEndlessRanker.transform;
			PvpRankerItemObj.transform.localScale = new Vector3(1,1,1);
            PvpRankerItemObj.transform.localPosition = new Vector3(0, 0, -50);
			
            MyPvpRankerItem.LabelRanking.text = User.UserEndlessTopRankerData[i].EndlessRank.ToString(); 
            MyPvpRankerItem.LabelNickName.text = User.UserEndlessTopRankerData[i].NickName; 
            MyPvpRankerItem.LabelRankerScore.text = User.UserEndlessTopRankerData[i].EndlessScore.ToString();

            EndlessScrollList.Add(PvpRankerItemObj);
        }

        DownScrollRankingIdx = 0;
        // Lays the new rows out in grid order.
        GridEndlessRanker.Reposition();
    }

	public void ExitEndlessRankingList()
	{
		EndlessScrollList.Clear();
		int ChildCount = this.GridEndlessRanker.transform.childCount;
		for (int i = 0; i < ChildCount; i++)
		{
            // Child 0 is taken each time because NGUITools.Destroy detaches the object from its
            // parent, so the next row moves to index 0.
            NGUITools.Destroy(GridEndlessRanker.transform.GetChild(0).gameObject);

        }

		// Resetting position and clip offset together makes the next open start scrolled to the
		// top.
		TopEndlessRankerToDragObj.transform.localPosition = new Vector3(0,0,0);
		TopEndlessRankerToDragObj.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);

		this.gameObject.SetActive(false);

	}

	public void EndlessRankingEndlessScroll()
	{

	}

	//Send End 05.28
}
