/*
 * Drives one deck slot of the wave setting menu. OnInputReady shows the slot button while a unit
 * is being placed. OnAddWaveDeck either hands the slot number to the menu to add or change a unit
 * or, outside placement, puts a Timer card in the slot.
 */
using UnityEngine;

public class UnitSocat : MonoBehaviour 
{
	
	public bool IsBlank = false ;
	public bool IsInputReady = false ;
	public GameObject BtnSocet ;
	public yWaveSettingMenu WaveManager ;
	public GameObject UnitIcon ;
	public GameObject IconSubMenuObj ;
	public int SocetNum ; 
	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void OnInputReady(bool bState)
	{
		if(bState)
		{
			IsInputReady = bState ;
			BtnSocet.SetActive(true);
			
		}
		else
		{
			IsInputReady = bState ;
			// A blank slot keeps its button visible after placement ends.
			if(!IsBlank)
				BtnSocet.SetActive(false);
			
		}
	}
	
	
	public void OnAddWaveDeck()
	{
		if(!IsInputReady)
		{
			Debug.Log(">>> TimerSet!!!");
			// No Timer is placed in wave 1. Only the first ten slots are scanned for an existing
			// Timer, which keeps the deck to one.
			if(DB.Instance.USER.UserCurrentSettingWaveNum != 1)
			{
				bool IsExsitedTimer = false;
				
				for(int i = 0 ; i < 10 ; i++)
				{
					if(WaveManager.UnitSocetList[i].GetComponent<UnitSocat>().UnitIcon != null)
					{
						if(WaveManager.UnitSocetList[i].GetComponent<UnitSocat>().UnitIcon.GetComponent<yUnitIcon>().MyData.MonsterName == "Timer")
						{
							IsExsitedTimer = true;
							break;
						}
					}
				}
				
				if(!IsExsitedTimer)
				{
					WaveManager.SetTimerCard(SocetNum);
				}
				else
				{
					GameObject NoticePopup = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject ;
					
					PopupCommonNotice ThePopup = NoticePopup.GetComponent<PopupCommonNotice>();
					
					ThePopup.LabelName.text = "Timer Existed" ;
					ThePopup.LabelDescript.text = "Timer Only One In Deck" ;
					NoticePopup.transform.parent = WaveManager.gameObject.transform;
					NoticePopup.transform.localScale = Vector3.one;
					NoticePopup.transform.localPosition = new Vector3(0,0,-300);
				}
			}
			
		
		}
		else
		{
			IconSubMenuObj.SetActive(false);
		
			// -1 means no slot move is in progress, so the unit is added; otherwise ChangeToList
			// is used with this slot.
			if(WaveManager.InputMoveSocetNum == -1)
			{
				WaveManager.AddToList(SocetNum);
			}
			else
			{
				WaveManager.ChangeToList(SocetNum);
			}
			
			WaveManager.OnWaveInputState(null,null,false,false);
		}

		 
	}
	
	
	


}
