/*
 * Drives the shooting cat. Once help is dismissed and the game is not paused, a drag moves the cat
 * vertically: on phones the drag must start in the left 45% of the screen, elsewhere the mouse is
 * used. While dragging, the cat fires arrows from a pool of eight inactive objects made in Start.
 * Fire paces the shots with fireDelay and restarts the shot animation on both sprite variants. The
 * speed variant and the chicken-leg icons follow shared CCommon values every frame.
 */
using UnityEngine;

public class CBasketCat : MonoBehaviour {
	
	bool isDrag;
	Vector2 dragStartPos;
	Vector3 targetPos;
	Vector3 curPos;
	Vector3 touchPos;
	int touchID;
	float fireDelay;

    /// <summary>
    /// Pool of eight arrows. When all are active, Fire finds none free and no arrow is launched,
    /// but the delay and animation still reset.
    /// </summary>
    GameObject[] arrowObj = new GameObject[8];
    public GameObject basketCatNormal;
	public GameObject basketCatSpeed;
	public GameObject[] ChickenLeg = new GameObject[4];

	// Use this for initialization
	void Start () {
		curPos = transform.position;
		targetPos = transform.position;

        int i;
        for(i = 0; i < arrowObj.Length; i++)
        {
            arrowObj[i] = (GameObject)Instantiate(Resources.Load("arrow/arrow_Prefab"));
            arrowObj[i].SetActive(false);
        }

		basketCatNormal.SetActive(true);
		basketCatSpeed.SetActive(false);

		for(i = 0; i < ChickenLeg.Length; i++) {
			ChickenLeg[i].SetActive(false);
		}
	}

	void Reset() {
		fireDelay = 0;
		isDrag = false;

		basketCatNormal.SetActive(true);
		basketCatSpeed.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if (CCommon.isPaused) {
			return;
		}

		if (CCommon.isHelp) {
			return;
		}
		if (CCommon.speedArrowTime > 0) {
			basketCatNormal.SetActive(false);
			basketCatSpeed.SetActive(true);
		}
		else {
			basketCatNormal.SetActive(true);
			basketCatSpeed.SetActive(false);
		}

		for(int i = 0; i < ChickenLeg.Length; i++) {
			// Shows the first curChickenLeg icons; with curChickenLeg 2, icons 0 and 1 are active
			// and icons 2 and 3 are hidden.
			if(CCommon.curChickenLeg >= i + 1) {
				ChickenLeg[i].SetActive(true);
			}
			else {
				ChickenLeg[i].SetActive(false);
			}
		}

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(isDrag == true) {
				int nCnt = Input.touchCount;
				for (int i = 0; i < nCnt; ++i) {
					Touch t = Input.GetTouch(i);
					// Only the finger that began the drag moves the cat, so other touches do not
					// disturb it.
					if(t.fingerId == touchID) {
						if(t.phase == TouchPhase.Moved) {
							Vector2 delta = t.position - dragStartPos;
							dragStartPos = t.position;
							// Scales the drag by screen density against 250 dpi: a 100-pixel move
							// on a 500 dpi screen adds 100*1.5/2 = 75 units. Screen.dpi is 0 when
							// unknown, so the ratio then falls back to 1.
							float dpiRatio = Screen.dpi / 250.0f;
							if(dpiRatio == 0) dpiRatio = 1;
							curPos.y += delta.y * 1.5f / dpiRatio;
							
							touchPos = t.position;
							break;
						}
						else if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
							isDrag = false;
							break;
						}
					}
				}
			}
			else {
				int nCnt = Input.touchCount;
				for (int i = 0; i < nCnt; ++i) {
					Touch t = Input.GetTouch(i);
					if(t.phase == TouchPhase.Began) {
						// Only touches that begin in the left 45% of the screen width start a
						// drag.
						if(t.position.x < Screen.width * 0.45) {
							touchID = t.fingerId;
							isDrag = true;
							dragStartPos = t.position;
							break;
						}
					}
				}
			}
		}
		else {
			if(Input.GetMouseButtonDown(0)) {
				isDrag = true;
				dragStartPos = Input.mousePosition;
			}
			if(Input.GetMouseButtonUp(0)) {
				isDrag = false;
			}

			if(isDrag == true) {
				Vector2 mousePos = Input.mousePosition;
				Vector2 delta = mousePos - dragStartPos;
				dragStartPos = Input.mousePosition;
				float dpiRatio = Screen.dpi / 250.0f;
				if(dpiRatio == 0) dpiRatio = 1;
				curPos.y += delta.y * 1.5f / dpiRatio;
			}
		}

		if(isDrag == true) {
			Vector3 touchWorldPos = Camera.main.ScreenToWorldPoint(touchPos);
			targetPos.y = touchWorldPos.y;
			Fire();
		}

		if(fireDelay > 0) {
			fireDelay -= Time.smoothDeltaTime;
		}

		// Keeps the cat in the band from -100 to 300, the same vertical band that birds are
		// clamped to.
		if(curPos.y > 300) {
			curPos.y = 300;
		}
		if(curPos.y < -100) {
			curPos.y = -100;
		}

		transform.position = curPos;
	}

    void Fire()
    {
        if(fireDelay <= 0)
        {
			for(int i = 0; i < arrowObj.Length; i++)
	        {
	            if(arrowObj[i].activeSelf == false)
	            {
	                arrowObj[i].SetActive(true);
	                arrowObj[i].SendMessage("Reset", transform.position);
					break;
	            }
	        }
			// Shots are 0.4 seconds apart, or 0.2 seconds while the speed arrow is active.
			fireDelay = 0.4f;
			if(CCommon.speedArrowTime > 0) {
				fireDelay /= 2f;
			}

			Animator animator = (Animator)transform.FindChild("nomal").GetComponent(typeof(Animator));
			animator.Play("ani_basketCat_shot", -1, 0f);
			animator = (Animator)transform.FindChild("speed").GetComponent(typeof(Animator));
			animator.Play("ani_basketCat_shot", -1, 0f);
		}
    }

	public void ShowGoldenBow() {
		basketCatNormal.SetActive(false);
		basketCatSpeed.SetActive(false);
		
		basketCatSpeed.SetActive(true);
	}

	public void HideGoldenBow() {
		basketCatNormal.SetActive(false);
		basketCatNormal.SetActive(true);
		basketCatSpeed.SetActive(false);
	}
}
