/*
 * Runs the title mode: Init shows the title UI. On Android, the Escape key shows an ad and opens a
 * quit dialog in Korean or English, and answering YES quits the app.
 */
using UnityEngine;
using UnionAssets.FLE;

public class CTitleMode : CModeObject {

    public CUiManager uiManager;

	// Use this for initialization
	void Start () {
	
	}
	

	// Update is called once per frame
	void Update () {
        if(Input.GetKeyUp(KeyCode.Escape) && (Application.platform == RuntimePlatform.Android))
        {
            CADManager admanager = CADManager.GetInstance();
            admanager.Show();

            AndroidDialog dialog;

            if(Application.systemLanguage == SystemLanguage.Korean)
            {
                dialog = AndroidDialog.Create("Quit?", "정말 종료하시겠습니까?");
            }
            else
            {
                dialog = AndroidDialog.Create("Quit?", "Are you sure?");
            }
            
            dialog.addEventListener("complete", OnDialogClose);
        }
	}

    private void OnDialogClose(CEvent e) {
	    (e.dispatcher as AndroidDialog).removeEventListener("complete", OnDialogClose);
	    // The dialog's data is cast to int and then to AndroidDialogResult; NO or any other value
	    // leaves the app running.
	    AndroidDialogResult result = (AndroidDialogResult) (int) e.data;
        switch (result) {
		    case AndroidDialogResult.YES:
                Application.Quit();
			    break;
		    case AndroidDialogResult.NO:
                break;
        }
		
	}

    public override void Init()
    {
        uiManager.SetUI(UiMode.UM_TITLE);
    }

    public override void Close()
    {

    }

    public override void Pause(bool isPause)
    {

    }
}
