using UnityEngine;

public class PopupExit : MonoBehaviour {

	public UserInfo User;
	public AWSDynamoDB Awsddb;
	// Use this for initialization
	void Start ()
	{
		User = DB.Instance.USER;
		Awsddb = DB.Instance.AWSDDB;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void ExitGame()
	{
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}

	public void BackToMenu()
	{
		this.gameObject.SetActive(false);
	}



}
