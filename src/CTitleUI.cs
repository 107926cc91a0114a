/*
 * Runs the title screen. It handles a timed warning notice that controls the ad banner, a sound
 * toggle saved in PlayerPrefs, and option and credit panels moved by NGUI tweens. It also has
 * share and external link buttons, and a start button that asks ModeControl for GameMode. The
 * tweens are disabled in Start and enabled only when first played, so the panels stay put until a
 * button is pressed.
 */
using UnityEngine;

public class CTitleUI : MonoBehaviour {

    public GameObject optionPannel;
    public GameObject creditObj;
    public GameObject creditBgObj;

	//Onn = true , Off = false
	public GameObject OnStateBtn;
    public GameObject OffStateBtn;

    public GameObject warninig;
    private float warningTime;

    bool isOption;
    bool isCredit;


	private void Start () {

        SetActiveWarning();

        // While CCommon.isWarning is set the notice stays up for four seconds; otherwise the
        // countdown starts at zero.
        if (CCommon.isWarning)
        {
            warningTime = 4;
        }
        else
        {
            warningTime = 0;
        }

        if (CCommon.volume == 0)
        {
            OnStateBtn.SetActive(true);
            OffStateBtn.SetActive(false);
        }
        else
        {
            OnStateBtn.SetActive(false);
            OffStateBtn.SetActive(true);
        }
		
        TweenPosition tweenPos = optionPannel.GetComponent<TweenPosition>();
        tweenPos.active = false;

        TweenAlpha tweenAlp = creditBgObj.GetComponent<TweenAlpha>();
        tweenAlp.active = false;
        TweenPosition tweenPos2 = creditObj.GetComponent<TweenPosition>();
        tweenPos2.active = false;

        // The saved "sound" setting, which defaults to 1, decides the final volume and which
        // button shows, replacing the choice made from CCommon.volume above.
        int tmpSoundSet = PlayerPrefs.GetInt("sound", 1);

        if (tmpSoundSet == 1)
        {
            CCommon.volume = 1;
            OnStateBtn.SetActive(true);
            OffStateBtn.SetActive(false);
        }
        else
        {
            CCommon.volume = 0;
            OnStateBtn.SetActive(false);
            OffStateBtn.SetActive(true);
        }

        AudioListener.volume = CCommon.volume;

        if(Application.systemLanguage != SystemLanguage.Korean)
        {
            // Non-Korean systems hide this button, which is looked up by name, so it must be
            // active when Start runs.
            GameObject.Find("Button_nanooSo").SetActive(false);
        }
	}
	

	private void Update () {

        // During the countdown the banner is hidden every frame and the rest of Update is skipped.
        if (warningTime > 0)
        {
            warningTime -= Time.smoothDeltaTime;

            CADManager.GetInstance().ShowBanner(false);

            return;
        }
        else
        {
            // Once the countdown ends, a warning that was shown leads to one full ad and the
            // banner being turned on. Clearing isWarning then means later frames only keep the
            // notice hidden.
            if (CCommon.isWarning == true)
            {
                CADManager tmpCAD = CADManager.GetInstance();
                tmpCAD.Show();
                tmpCAD.ShowBanner(true);
            }
            CCommon.isWarning = false;
            SetActiveWarning();
        }
	}

    public void SetActiveWarning()
    {
        warninig.SetActive(CCommon.isWarning);
    }

    public void OnStartBtn()
    {
        // Finds ModeControl by name and sends Set; nothing happens if it is missing.
        GameObject temp = GameObject.Find("ModeControl");
        if (temp != null)
        {
            temp.SendMessage("Set", "GameMode");
        }
    }

    public void OnMoreGameBtn()
    {
        // Picks a store link by platform, and uses the home page for any other platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("http://www.games.example/applink/app_android.php?name=getbird");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("http://www.games.example/applink/app_ios.php?name=getbird");
        }
        else
        {
            Application.OpenURL("http://www.games.example");
        }
    }

    public void OnOptionBtn()
    {
        TweenPosition tweenPos = optionPannel.GetComponent<TweenPosition>();

        // isOption tracks whether the panel is out: the first press enables the tween and plays it
        // forward, and the next press plays it back.
        if (isOption)
        {
            tweenPos.PlayReverse();
        }
        else
        {
            tweenPos.active = true;
            tweenPos.Play();
        }

        isOption = ! isOption;
    }

    public void setSndChangeState()
    {
        if (CCommon.volume == 0)
        {
            CCommon.volume = 1;
            OnStateBtn.SetActive(true);
            OffStateBtn.SetActive(false);
        }
        else
        {
            CCommon.volume = 0;
            OnStateBtn.SetActive(false);
            OffStateBtn.SetActive(true);
        }

        AudioListener.volume = CCommon.volume;

        // Volume is always 0 or 1 here, stored as the "sound" int that Start reads back.
        PlayerPrefs.SetInt("sound", CCommon.volume);
        PlayerPrefs.Save();
    }

    public void OnShareBtn()
    {
        // The share image is a Texture2D loaded from Resources under the name banner.
        Texture2D banner = Resources.Load("banner") as Texture2D;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            UM_ShareUtility.ShareMedia("잡아라! 새를 즐겨보세요."
                                        , "욕심쟁이 새가 과일을 노리고 날아와요. 화살을 쏴서 새를 맞춰요. 우와~! 고기가 나오네요. 고기를 잘 받아서 맛있게 먹어요 #잡아라새 http://games.example/applink/getbirds.html", banner);
        }
        else
        {
            UM_ShareUtility.ShareMedia("Fun with Get Birds"
                                       , "greedy birds want fruits. Shoot the arrow and hit. Wow~! Get fowl. Eat and Happy. #GetBirds http://games.example/applink/getbirds.html"
                                        , banner);
        }
    }

    public void OnCreditBtn()
    {
        // The credit background fades in while the credit panel slides in; OnCloseCredit plays
        // both tweens in reverse.
        TweenAlpha tweenAlp = creditBgObj.GetComponent<TweenAlpha>();
        tweenAlp.active = true;
        tweenAlp.Play();

        TweenPosition tweenPos = creditObj.GetComponent<TweenPosition>();
        tweenPos.active = true;
        tweenPos.Play();

        isCredit = true;
    }

    public void OnCloseCredit()
    {
        TweenAlpha tweenAlp = creditBgObj.GetComponent<TweenAlpha>();
        tweenAlp.PlayReverse();

        TweenPosition tweenPos = creditObj.GetComponent<TweenPosition>();
        tweenPos.PlayReverse();

        isCredit = false;
    }

    /// <summary>
    /// These handlers each open a fixed external page or mail link.
    /// </summary>
    public void OnHomePageBtn()
    {
        Application.OpenURL("http://www.games.example");
    }
    public void OnFacebookBtn()
    {
        Application.OpenURL("http://www.facebook.com/examplegames");
    }
    public void OnTwitterBtn()
    {
        Application.OpenURL("https://twitter.com/examplegames");
    }
    public void OnMailToBtn()
    {
        Application.OpenURL("mailto:admin@games.example");
    }
    public void OnNanooSoBtn()
    {
        Application.OpenURL("https://game.nanoo.so/getbirds");
    }
    public void OnMoreGameDaltaTia()
    {
        Debug.Log("Open MoreGame DaltaTia");
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example.Publisher");
    }
    public void OnFacebookDaltaTia()
    {
        Debug.Log("Open Facebook DaltaTia");
        Application.OpenURL("https://www.facebook.com/examplepublisher");
    }
    public void OnGetMonsterDaltaTia()
    {
        Debug.Log("Open Facebook DaltaTia");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.getmonster");
    }
}
