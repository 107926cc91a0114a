/*
 * Counts down five seconds of smoothed frame time and then removes its own object. On removal it
 * clears CCommon.isHelp and re-enables the control guide, finding the game UI by a scene path that
 * includes the "(Clone)" suffix Unity adds to instantiated objects.
 */
using UnityEngine;

public class CHelp : MonoBehaviour {

    private float remainTime = 5f;

	// Use this for initialization
	void Start () {
        remainTime = 5f;
	}
	
	// Update is called once per frame
	void Update () {

        if (remainTime < 0f)
        {
            destroySelf();
        }
        else
        {
            remainTime -= Time.smoothDeltaTime;
        }
	}

    public void destroySelf()
    {
        CCommon.isHelp = false;

        GameObject tmpObject = GameObject.Find("UI Root/Camera/GameUI(Clone)");
        if (tmpObject)
        {
            CGameUI tmpScript = tmpObject.GetComponent<CGameUI>();
            if (tmpScript)
            {
                tmpScript.StartControlGuide();
            }
        }

        Destroy(this.gameObject);
    }
}
