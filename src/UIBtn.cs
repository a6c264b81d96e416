using UnityEngine;

public class UIBtn : MonoBehaviour {
	public GameObject SendObj ;
	public string FunctionName ;
	

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void OnClick()
	{
		// Calls the named method on SendObj when clicked.
		SendObj.SendMessage(FunctionName);
	}
}
