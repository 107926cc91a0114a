/*
 * Moves the catching cat sideways and shows its pickup effects. On Android and iOS, a drag starts
 * with a touch that begins on the right side of the screen and then follows that one finger; on
 * other platforms the A and D keys move it. In both cases the x position is clamped to the range
 * -14 to 450 and written to the transform each frame, unless the game is paused or the help
 * overlay is showing. Other objects call startGetEft with a pickup type to show the matching
 * effect.
 */
using UnityEngine;

public class CMovingCat : MonoBehaviour {

    private bool isDrag;
    private Vector2 dragStartPos;

    private Vector3 targetPos;
    private Vector3 curPos;
    private Vector3 touchPos;

    private int touchID;

    public GameObject eftGet;
    public GameObject eftItemGetArrow;
    public GameObject eftItemGetScore;
    public GameObject eftItemGetFruit;

	// Use this for initialization
	void Start () {
        curPos = transform.position;
        targetPos = transform.position;

        eftGet.SetActive(false);
        eftItemGetFruit.SetActive(false);
        eftItemGetScore.SetActive(false);
        eftItemGetArrow.SetActive(false);
    }

    /// <summary>
    /// Ends any drag and hides all four effects.
    /// </summary>
    void Reset()
    {
        isDrag = false;

        eftGet.SetActive(false);
        eftItemGetFruit.SetActive(false);
        eftItemGetScore.SetActive(false);
        eftItemGetArrow.SetActive(false);
    }

	// Update is called once per frame
	void Update () {

        if (CCommon.isPaused)
        {
            return;
        }

        if (CCommon.isHelp)
        {
            return;
        }

        if(Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (isDrag)
            {
                int iCount = Input.touchCount;
                for (int i = 0; i < iCount; ++i)
                {
                    Touch touch = Input.GetTouch(i);
                    // Only the finger that started the drag is followed, so other touches are
                    // ignored.
                    if (touch.fingerId == touchID)
                    {
                        if (touch.phase == TouchPhase.Moved)
                        {
                            Vector2 tmpDeltaPos = touch.position - dragStartPos;
                            dragStartPos = touch.position;

                            // Scales movement by screen density relative to 250 dpi. Screen.dpi is
                            // 0 when the density is unknown, so the ratio then falls back to 1.
                            // For example, at 500 dpi a 20 px move gives 20 * 1.5 / 2 = 15 units.
                            float tmpRatio = Screen.dpi / 250;
                            if (tmpRatio == 0)
                                tmpRatio = 1;

                            curPos.x += tmpDeltaPos.x * 1.5f / tmpRatio;
                            touchPos = touch.position;

                            break;

                        }
                        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            isDrag = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                int iCount = Input.touchCount;
                for (int i = 0; i < iCount; ++i)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.phase == TouchPhase.Began)
                    {
                        // Only a touch that begins to the right of 45% of the screen width grabs
                        // the cat. On a 1000 px wide screen, for example, x must be greater than
                        // 450.
                        if(touch.position.x > Screen.width * 0.45)
                        {

                            touchID = touch.fingerId;
                            isDrag = true;

                            dragStartPos = touch.position;
                            break;
                        }
                    }
                }
            }


            if(isDrag)
            {
                Vector3 pos = Camera.main.ScreenToWorldPoint(touchPos);
                targetPos.x = pos.x;
            }
        }
        else
        {
            isDrag = false;
            if (Input.GetKey(KeyCode.A))
            {
                // Keyboard steps are a fixed 8 units per frame and are not scaled by frame time.
                curPos.x -= 8f;
                isDrag = true;
            }
            if (Input.GetKey(KeyCode.D))
            {
                curPos.x += 8f;
                isDrag = true;
            }
        }


        // Both input paths share this clamp.
        if (curPos.x > 450f)
        {
            curPos.x = 450f;
        }
        if (curPos.x < -14f)
        {
            curPos.x = -14f;
        }

        transform.position = curPos;
    }

    public void startGetEft(enumGetType _getType)
    {
        // All four effects are cleared first so that only the one for this pickup shows; a type
        // with no branch leaves all of them hidden.
        eftGet.SetActive(false);
        eftItemGetFruit.SetActive(false);
        eftItemGetScore.SetActive(false);
        eftItemGetArrow.SetActive(false);

        if(_getType == enumGetType.GT_MEAT)
        {
            eftGet.SetActive(true);
        }
        if (_getType == enumGetType.GT_ADDFRUIT)
        {
            eftItemGetFruit.SetActive(true);
        }
        if (_getType == enumGetType.GT_SCORE)
        {
            eftItemGetScore.SetActive(true);
        }
        if (_getType == enumGetType.GT_SPEEDARROW)
        {
            eftItemGetArrow.SetActive(true);
        }
    }

    public void stopGetEft()
    {
        eftGet.SetActive(false);
        eftItemGetFruit.SetActive(false);
        eftItemGetScore.SetActive(false);
        eftItemGetArrow.SetActive(false);
    }
}
