/*
 * Keeps one UI prefab instance at a time. SetUI destroys the previous instance, creates the prefab
 * for the requested mode, and parents it under the Camera child at local origin and unit scale.
 */
using UnityEngine;


public class CUiManager : MonoBehaviour {

    public GameObject titleUI;
    public GameObject gameUI;
    public GameObject resultUI;

    private GameObject UiObject;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetUI(UiMode _mode)
    {
        if(UiObject != null)
        {
            // Destroy takes effect at the end of the frame, so the old and new UI both exist for
            // the rest of this frame.
            Destroy(UiObject);
        }

        if(_mode == UiMode.UM_TITLE)
        {
            UiObject = (GameObject)Instantiate(titleUI);
        }

        if(_mode == UiMode.UM_GAME)
        {
            UiObject = (GameObject)Instantiate(gameUI);
        }

        if(_mode == UiMode.UM_RESULT)
        {
            UiObject = (GameObject)Instantiate(resultUI);
        }

        UiObject.transform.parent = transform.FindChild("Camera");
        UiObject.transform.localPosition = new Vector3(0, 0, 0);
        UiObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
