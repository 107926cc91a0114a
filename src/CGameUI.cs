/*
 * Drives the in-game overlay: every frame it copies CCommon.curScore into the score label and
 * shows or hides the pause panel to match CCommon.isPaused. Its buttons reach the ModeControl
 * object only by name lookup and SendMessage, doing nothing if it is missing. While CCommon.isHelp
 * is set, Start hides the control guide and spawns a help overlay, and that overlay turns the
 * guide back on through StartControlGuide.
 */
using UnityEngine;

public class CGameUI : MonoBehaviour {

    private GameObject help;
    
    public UILabel score;
    public GameObject pausePanel;
    public GameObject controlGuide;

	// Use this for initialization
	void Start () {

        help = null;

        if (CCommon.isHelp)
        {
            controlGuide.SetActive(false);

            help = (GameObject)GameObject.Instantiate(Resources.Load("Eft/help_Prefab"));
            // The overlay is parented under the Anchor_center child, then its local position and
            // scale are reset so it sits at the anchor's origin at unit size.
            help.transform.parent = transform.FindChild("Anchor_center");
            help.transform.localPosition = new Vector3(0, 0, 0);
            help.transform.localScale = new Vector3(1, 1, 1);
        }
	}

    public void StartControlGuide()
    {
        controlGuide.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {

        score.text = CCommon.curScore.ToString();

        if (CCommon.isPaused == false)
        {
            pausePanel.SetActive(false);
        }
        else
        {
            pausePanel.SetActive(true);
        }
	}

    public void OnPauseBtn()
    {
        GameObject temp = GameObject.Find("ModeControl");
        if (temp != null)
        {
            temp.SendMessage("Pause", true);
        }
    }

    public void OnResumeBtn()
    {
        pausePanel.SetActive(false);
        GameObject temp = GameObject.Find("ModeControl");
        if (temp != null)
        {
            temp.SendMessage("Pause", false);
        }
    }

    public void OnHomeBtn()
    {
        CADManager admanager = CADManager.GetInstance();
        admanager.Show();

        pausePanel.SetActive(false);
        GameObject temp = GameObject.Find("ModeControl");
        if (temp != null)
        {
            temp.SendMessage("Pause", false);
            // Pause(false) is sent before Set, so the running mode is unpaused before Set closes
            // it and opens the title mode.
            temp.SendMessage("Set", "TitleMode");
        }
    }

    public void OnRetryBtn()
    {
        CADManager admanager = CADManager.GetInstance();
        admanager.ShowCount(3);

        pausePanel.SetActive(false);
        GameObject temp = GameObject.Find("ModeControl");
        if (temp != null)
        {
            temp.SendMessage("Pause", false);
            // Reload closes and re-inits the current mode in place, restarting the game without a
            // mode switch.
            temp.SendMessage("Reload");
        }

    }
}
