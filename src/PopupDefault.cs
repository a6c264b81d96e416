using UnityEngine;

public class PopupDefault : MonoBehaviour {
    public UILabel LabelPopupContent;
    public string TextContents;

    // Use this for initialization
    void Start () {
        // Set only once; reactivating after OnClick won't refresh the text.
        LabelPopupContent.text = TextContents;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {
        this.gameObject.SetActive(false);
    }
}
