using UnityEngine;

public class yTopmenuPanel : MonoBehaviour
{
    public int CurrentIndex = 0;
    public float MenuWidth = 720f;

    // Slides the top menu strip so the menu at index is in view.
    public void MenuSetPosition(int index)
    {
        CurrentIndex = index;
        transform.localPosition = new Vector3(-MenuWidth * index, transform.localPosition.y, transform.localPosition.z);
    }
}
