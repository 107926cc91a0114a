/*
 * Waits two seconds of smoothed frame time after Init and then asks the UI manager for the result
 * screen. It does this only once, until Init resets both the delay and the flag.
 */
using UnityEngine;

public class CResultMode : CModeObject {

    public CUiManager uiManager;

    private bool isResultActive;
    private float delayTime = 2f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        if (isResultActive == false)
        {
            if (delayTime <= 0)
            {
                uiManager.SetUI(UiMode.UM_RESULT);
                isResultActive = true;
            }
            else
            {
                delayTime -= Time.smoothDeltaTime;
            }
        }
	}

    public override void Init()
    {
        delayTime = 2;
        isResultActive = false;
    }

    public override void Close()
    {
    }

    public override void Pause(bool isPause)
    {
    }


}
