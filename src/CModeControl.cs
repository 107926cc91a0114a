/*
 * Switches between the mode objects listed in the inspector, with one CModeData entry as the
 * current mode at a time. Each switch sends Close to the old object and Init to the new one by
 * SendMessage. Start hides every entry and then opens the first one flagged isDefault. Pause
 * requests from the UI and from the app going to the background are passed on to the current mode.
 */
using UnityEngine;

public class CModeControl : MonoBehaviour {

    public CModeData[] modeObject;
    private CModeData currentMode;

    private GameObject loadingObj;
    
	// Use this for initialization
	void Start () {
        if (Application.platform == RuntimePlatform.Android)
        {
            SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
        }

        loadingObj = GameObject.Find("loading");
        loadingObj.SetActive(false);

        foreach (CModeData obj in modeObject)
        {
            obj.gameObject.SetActive(false);
        }

        foreach (CModeData obj in modeObject)
        {
            if (obj.isDefault)
            {
                Set(obj.name);
                break;
            }
        }

        Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Reload()
    {
        // Calls Close and then Init directly on the CModeObject component, restarting the current
        // mode without changing which one is active.
        CModeObject obj = (CModeObject)currentMode.gameObject.GetComponent(typeof(CModeObject));        

        if (obj)
        {
            obj.Close();
            obj.Init();
        }
        else
        {
            Debug.Log("CModeObject is null");
        }
    }

    public void Set(string modeName)
    {
        if (currentMode != null)
        {
            // Asking for the mode that is already running returns early, so it is not
            // re-initialised.
            if (currentMode.name.CompareTo(modeName) == 0)
            {
                return;
            }

            currentMode.gameObject.SendMessage("Close");
            currentMode.gameObject.SetActive(false);
        }

        for (int i = 0; i < modeObject.Length; ++i)
        {
            if (modeObject[i].name.CompareTo(modeName) == 0)
            {
                currentMode = modeObject[i];
                currentMode.gameObject.SetActive(true);
                currentMode.gameObject.SendMessage("Init");

                return;
            }
        }

        Debug.Log("Can not found mode name : " + modeName);
    }

    public void Pause(bool pauseStatus)
    {
        if (currentMode != null)
        {
            currentMode.gameObject.SendMessage("Pause", pauseStatus);
        }
    }


    void OnApplicationPause(bool pauseStatus)
    {
        if (currentMode == null)
        {
            return;
        }

        // Only going into the background is passed on as a pause; returning to the foreground
        // sends no resume from here.
        if (pauseStatus == false)
        {
            return;
        }


        Pause(pauseStatus);
    }
}

[System.Serializable]
public class CModeData
{
    public string name;
    public GameObject gameObject;
    public bool isDefault;
}
