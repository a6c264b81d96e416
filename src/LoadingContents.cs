using UnityEngine;

public class LoadingContents : MonoBehaviour
{
    // The back blocks the screen; the box shows that something is loading.
    public GameObject LoadingBackObj;
    public GameObject LoadingBoxObj;

    public void OnLoading()
    {
        LoadingBackObj.SetActive(true);
        LoadingBoxObj.SetActive(true);
    }

    public void OnLoadingBoxOnly()
    {
        LoadingBackObj.SetActive(false);
        LoadingBoxObj.SetActive(true);
    }

    public void OffLoading()
    {
        LoadingBackObj.SetActive(false);
        LoadingBoxObj.SetActive(false);
    }
}
