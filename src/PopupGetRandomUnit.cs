using UnityEngine;

using LitJson;

public class PopupGetRandomUnit : MonoBehaviour {

	public ViewUnitIcon RandomHero;	
	// Use this for initialization
	void Start () {
		// Registered so a shared close path can destroy this popup.
		DB.Instance.USER.CurrentOpenPopupDestroy = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ClickOk()
	{
		Destroy(this.gameObject);
	}
}
