/*
 * Runs the result screen. On creation, if this run beat the high score, it saves the new value
 * under the "highscore" PlayerPrefs key, and it refreshes both score labels every frame. Its
 * buttons share the score with a captured image, return to the title, or start a new game through
 * ModeControl.
 */
using UnityEngine;

public class CResultUI : MonoBehaviour {

    public UILabel score;
    public UILabel bestScore;

    private void Start()
    {
        if (CCommon.curScore > CCommon.highScore)
        {
            CCommon.highScore = CCommon.curScore;

            PlayerPrefs.SetInt("highscore", CCommon.highScore);
            PlayerPrefs.Save();
        }

        setText();
    }

    private void Update()
    {
        setText();
    }

    void setText()
    {
        score.text = CCommon.curScore.ToString();
        bestScore.text = CCommon.highScore.ToString();

        // The Escape check sits inside setText, so it runs on every Update and acts like the home
        // button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnHomeBtn();
        }
    }

    public void OnShareBtn()
    {
        Texture2D tmpImage = CGameMode.playScrShot;

        // A positive takeScrTime selects the preview screenshot instead of the play screenshot.
        if (CGameMode.takeScrTime > 0)
        {
            tmpImage = CGameMode.previewScrShot;
        }

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            UM_ShareUtility.ShareMedia("잡아라! 새를 즐겨보세요."
                                        , "난 " + CCommon.curScore + "점이야. 나보다 잘 할 수 있어? #잡아라새 http://games.example/applink/getbirds.html"
                                        , tmpImage);
        }
        else
        {
            UM_ShareUtility.ShareMedia("Fun with Get Birds"
                                        , "My score is " + CCommon.curScore + ". can you better than me? #GetBirds http://games.example/applink/getbirds.html"
                                        , tmpImage);
        }
    }

    public void OnHomeBtn()
    {
        CADManager admanager = CADManager.GetInstance();
        admanager.Show();

        GameObject temp = GameObject.Find("ModeControl");
        if (temp != null)
        {
            temp.SendMessage("Set", "TitleMode");
        }
    }

    public void OnRetryBtn()
    {
        CADManager admanager = CADManager.GetInstance();
        admanager.ShowCount(3);

        GameObject temp = GameObject.Find("ModeControl");
        if (temp != null)
        {
            // Uses Set rather than Reload because the running mode here is the result mode; Set
            // closes it and inits the game mode.
            temp.SendMessage("Set", "GameMode");
        }
    }
}
