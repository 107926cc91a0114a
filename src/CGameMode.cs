/*
 * Runs one round of the game as a mode. Start builds pools of birds, their hit and fruit-grab
 * effects, meat and items. Init resets the shared CCommon state and restores the fruit and the
 * cats. Each frame it spawns birds at a rate that rises over time and counts down the speed arrow
 * and a screenshot timer. When the fruit runs out, it plays a falling-cat sequence and switches to
 * ResultMode a second later. Hit effects reach CreateMeat and CreateItem, and items reach
 * AddApple, through SendMessage, so those method names must not change.
 */
using UnityEngine;
using System.Collections;
using UnionAssets.FLE;

public class CGameMode : CModeObject {

	/// <summary>
	/// Three rows of 32 birds, one row per prefab; rows 0 and 1 are the ordinary birds and row 2 is
	/// the black bird spawned on its own timer.
	/// </summary>
	GameObject[,] birdObj = new GameObject[3, 32];
	GameObject[] meatObj = new GameObject[32];
	GameObject[] itemObj = new GameObject[3];
	GameObject[] fruitObj = new GameObject[5];
	GameObject basketCat;
	GameObject moveCat;
	CModeControl modeControl;

	/// <summary>
	/// Seconds between spawn waves.
	/// </summary>
	float birdDelayMax = 0.6f;

	float blackBirdTime = 8f;

	public CUiManager	uiManager;
	public static RenderTexture playScrShotRT = null;
	public static Texture2D playScrShot = null;
	public static Texture2D previewScrShot = null;
	public static float takeScrTime = 15f;

	// Use this for initialization

	float birdDelay = 1.0f;
	int startBirdIdx;

	/// <summary>
	/// Chance of a second bird in each wave. CreateBird grows it by 0.01 per second, so from 0.1 it
	/// reaches the 0.5 cap after 40 seconds.
	/// </summary>
	float birdRate = 0.1f;
	/// <summary>
	/// Counts down the one-second gap between running out of fruit and the result screen; while it
	/// is positive it also blocks a second GoResult and any pause request.
	/// </summary>
	float resultShowTime;
	void Start () {
		int i;
		for(i = 0; i < 32; i++) {
			// Each bird gets its own hit and grab effect objects, which it keeps and reuses on
			// every hit.
			birdObj[0, i] = (GameObject)Instantiate(Resources.Load("Bird/bird_1_fly_Prefab"));
			birdObj[0, i].transform.parent = this.gameObject.transform;	// parent 지정
			GameObject objHit = (GameObject)Instantiate(Resources.Load("Bird/bird_1_hit_Prefab"));
			objHit.SetActive(false);
			birdObj[0, i].SendMessage("SetHitObj", objHit);
			objHit = (GameObject)Instantiate(Resources.Load("Bird/bird_1_getFruit_Prefab"));
			objHit.SetActive(false);
			birdObj[0, i].SendMessage("SetGetObj", objHit);
			birdObj[0, i].SetActive(false);

			birdObj[1, i] = (GameObject)Instantiate(Resources.Load("Bird/bird_2_fly_Prefab"));
			birdObj[1, i].transform.parent = this.gameObject.transform;	// parent 지정
			objHit = (GameObject)Instantiate(Resources.Load("Bird/bird_2_hit_Prefab"));
			objHit.SetActive(false);
			birdObj[1, i].SendMessage("SetHitObj", objHit);
			objHit = (GameObject)Instantiate(Resources.Load("Bird/bird_2_getFruit_Prefab"));
			objHit.SetActive(false);
			birdObj[1, i].SendMessage("SetGetObj", objHit);
			birdObj[1, i].SetActive(false);

			birdObj[2, i] = (GameObject)Instantiate(Resources.Load("Bird/bird_3_fly_Prefab"));
			birdObj[2, i].transform.parent = this.gameObject.transform;	// parent 지정
			objHit = (GameObject)Instantiate(Resources.Load("Bird/bird_3_hit_Prefab"));
			objHit.SetActive(false);
			birdObj[2, i].SendMessage("SetHitObj", objHit);
			objHit = (GameObject)Instantiate(Resources.Load("Bird/bird_3_getFruit_Prefab"));
			objHit.SetActive(false);
			birdObj[2, i].SendMessage("SetGetObj", objHit);
			birdObj[2, i].SetActive(false);
		}

		for(i = 0; i < meatObj.Length; i++) {
			meatObj[i] = (GameObject)Instantiate(Resources.Load("Bird/chicken_Prefab"));
			meatObj[i].transform.parent = this.gameObject.transform;	// parent 지정
			meatObj[i].SetActive(false);
		}

		// Replaces the five-slot array with whatever active objects are tagged fruit at start;
		// AddApple and Init keep using these references later, even while the objects are
		// inactive.
		fruitObj = GameObject.FindGameObjectsWithTag("fruit");

		float wRatio = (float)Screen.width / (float)Screen.height;
		Debug.Log("raio : " + wRatio + "  W : " + 288.0f*wRatio + "  H : 288");
		// The screenshot buffer is 288 pixels tall with a width that matches the screen aspect; a
		// 16:9 screen gives 512 by 288.
		playScrShotRT = new RenderTexture((int)(288f*wRatio), 288, 24);
	    playScrShot = new Texture2D((int)(288f*wRatio), 288, TextureFormat.RGB24, false);
		previewScrShot = Resources.Load("banner") as Texture2D;

		GameObject modeControlObj = GameObject.Find("ModeControl");
		if(modeControlObj) {
			modeControl = (CModeControl)modeControlObj.GetComponent(typeof(CModeControl));
		}
		
		basketCat = GameObject.Find("basketCat_Prefab");
		moveCat = GameObject.Find("movingCat_Prefab");

		itemObj[0] = (GameObject)Instantiate(Resources.Load("item/itemPrefab_AddFruit"));
		itemObj[0].SetActive(false);
		itemObj[1] = (GameObject)Instantiate(Resources.Load("item/itemPrefab_Score"));
		itemObj[1].SetActive(false);
		itemObj[2] = (GameObject)Instantiate(Resources.Load("item/itemPrefab_SpeedArrow"));
		itemObj[2].SetActive(false);

		// Returns 0 when no high score has been saved yet.
		CCommon.highScore = PlayerPrefs.GetInt("highscore");
	}

	void AddApple() {
		// Fruit is capped at five, the count that Init starts with.
		if(CCommon.curFruit >= 5) {
			return;
		}
		CCommon.curFruit++;
		
		for(int i = 0; i < fruitObj.Length; i++) {
			if(fruitObj[i] != null) {
				if(fruitObj[i].activeSelf == false) {
					fruitObj[i].SetActive(true);
					break;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape toggles pause through ModeControl, and because this comes before the help check
		// it also works on the help screen.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			GameObject modeControlObj = GameObject.Find("ModeControl");
			if(modeControlObj != null) {
				modeControlObj.SendMessage("Pause", !CCommon.isPaused);
			}
		}

		if (CCommon.isHelp) {
			return;
		}

		CreateBird();
		CheckFruit();

		if(CCommon.speedArrowTime > 0) {
			CCommon.speedArrowTime -= Time.smoothDeltaTime;
		}

		// takeScrTime is static, so the snapshot is taken once per round after 15 seconds of play,
		// and Init sets it back.
		if(takeScrTime > 0) {
			takeScrTime -=  Time.smoothDeltaTime;
			if(takeScrTime <= 0) {
				StartCoroutine(TakeSnapshot(Screen.width, Screen.height));
			}
		}

		if(resultShowTime > 0) {
			resultShowTime -= Time.smoothDeltaTime;
			if(resultShowTime <= 0) {
				modeControl.Set("ResultMode");
			}
		}
	}

	void CreateBirdOne() {
		int i;
		int curIdx = startBirdIdx;
		// Even odds between the two ordinary bird rows.
		if(Random.value < 0.5f) {
			for(i = 0; i < 32; i++) {
				if(birdObj[1, i].activeSelf == false) {
					birdObj[1, i].SetActive(true);
					birdObj[1, i].SendMessage("Reset");
					break;
				}
				curIdx++;
				if(curIdx >= 32) {
					curIdx = 0;
				}
			}
		}
		else {
			for(i = 0; i < 32; i++) {
				if(birdObj[0, curIdx].activeSelf == false) {
					birdObj[0, curIdx].SetActive(true);
					birdObj[0, curIdx].SendMessage("Reset");
					break;
				}
				curIdx++;
				if(curIdx >= 32) {
					curIdx = 0;
				}
			}
		}
		// Moves the search start one slot on each call, wrapping at 32.
		startBirdIdx++;
		if(startBirdIdx >= 32) {
			startBirdIdx = 0;
		}
	}

	void CreateBlackBird() {
		int i;
		int curIdx = startBirdIdx;

		for(i = 0; i < 32; i++) {
			if(birdObj[2, i].activeSelf == false) {
				birdObj[2, i].SetActive(true);
				birdObj[2, i].SendMessage("Reset");
				break;
			}
			curIdx++;
			if(curIdx >= 32) {
				curIdx = 0;
			}
		}
		startBirdIdx++;
		if(startBirdIdx >= 32) {
			startBirdIdx = 0;
		}
	}

	void CreateBird() {

		birdRate += Time.deltaTime / 40f * 0.4f;
		if(birdRate > 0.5f) {
			birdRate = 0.5f;
		}
		birdDelay -= Time.smoothDeltaTime;
		// Each wave spawns one bird and, with probability birdRate, a second one.
		if(birdDelay <= 0) {
			birdDelay = birdDelayMax;
			CreateBirdOne();
			if(Random.value <= birdRate) {
				CreateBirdOne();
			}
		}

		// A black bird comes every 8 seconds, independent of the waves.
		blackBirdTime -= Time.smoothDeltaTime;
		if(blackBirdTime <= 0) {
			blackBirdTime = 8f;
			CreateBlackBird();
		}
	}


	public IEnumerator TakeSnapshot(int width, int height){
		// We should only read the screen after all rendering is complete
		yield return new WaitForEndOfFrame();
		
		// Renders the main camera once into the render texture, then copies it into playScrShot
		// with ReadPixels while that texture is active.
		Camera.main.targetTexture = playScrShotRT;		// 카메라 리턴 텍스쳐에 출력이 안될것 같아서 화면 크기를 리턴 텍스쳐에 수동으로 출력해주고 있슴요...
		Camera.main.Render();
		Camera.main.targetTexture = null;
		
		float wRatio = (float)Screen.width / (float)Screen.height;
		
		RenderTexture.active = playScrShotRT;
		playScrShot.ReadPixels(new Rect(0, 0, (int)(288*wRatio), 288), 0, 0);
		Camera.main.targetTexture = null;
		RenderTexture.active = null; // added to avoid errors 
	}

	void CheckFruit() {
		if(resultShowTime > 0) {
			return;
		}
		// Ends the round when fruit reaches zero; birds lower curFruit for each fruit they take.
		if(CCommon.curFruit <= 0) {
			GoResult();
		}
	}

	void CreateMeat(Vector3 pos) {
		for(int i = 0; i < meatObj.Length; i++) {
			if(meatObj[i].activeSelf == false) {
				meatObj[i].SetActive(true);
				meatObj[i].SendMessage("Reset", pos);
				break;
			}
		}
	}

	void CreateItem(Vector3 pos) {
		// With all five fruit present, a black bird's drop is the score item, otherwise it is a
		// fruit item. Each kind has a single object, so a new drop moves one already on screen.
		if(CCommon.curFruit == 5) {
			itemObj[1].SetActive(true);
			itemObj[1].SendMessage("Reset", pos);
		}
		else {
			itemObj[0].SetActive(true);
			itemObj[0].SendMessage("Reset", pos);
		}
	}

	public override void Init() {
		CCommon.curScore = 0;
		CCommon.curFruit = 5;
		CCommon.speedArrowTime = 0;
		CCommon.curChickenLeg = 0;

		takeScrTime = 15f;
		resultShowTime= 0f;

		blackBirdTime = 8f;
		birdRate = 0.1f;

		int i;
		GameObject obj = GameObject.Find("GameMode/movingCat_Prefab");
		if(obj != null) {
			// Tells the moving cat to stop any pickup effect left over from the previous round.
			obj.SendMessage("stopGetEft");
		}

		for(i = 0; i < fruitObj.Length; i++) {
			if(fruitObj[i] != null) {
				fruitObj[i].SetActive(true);
			}
		}

		uiManager.SetUI(UiMode.UM_GAME);

		if(basketCat != null) {
			basketCat.SetActive(true);
			moveCat.SetActive(true);
			
			basketCat.SendMessage("Reset");
			moveCat.SendMessage("Reset");
		}
	}

	void GoResult() {
		// Hides both cats and puts effect copies at their positions, which are destroyed after 3
		// seconds; Init shows the cats again.
		resultShowTime = 1.0f;
		CRealTimeRank.forcePush = true;

		GameObject obj = (GameObject)Instantiate(Resources.Load("Cat/fallingCat_prefab"), basketCat.transform.position, Quaternion.identity);
		Destroy(obj, 3);
		basketCat.SetActive(false);

		obj = (GameObject)Instantiate(Resources.Load("Cat/OTLCat_Prefab"), moveCat.transform.position, Quaternion.identity);
		Destroy(obj, 3);
		moveCat.SetActive(false);
	}

	public override void Close() {
		int i;
		for(i = 0; i < 32; i++) {
			birdObj[0, i].SetActive(false);
			birdObj[1, i].SetActive(false);
			birdObj[2, i].SetActive(false);
		}

		// Found by tag, so only arrows, meat and items that are currently active are cleared.
		GameObject[] obj = GameObject.FindGameObjectsWithTag("arrow");
		foreach(GameObject o in obj) {
			o.SetActive(false);
		}

		obj = GameObject.FindGameObjectsWithTag("meat_items");
		foreach(GameObject o in obj) {
			o.SetActive(false);
		}
	}

	public override void Pause(bool isPause) {
		// While the round is ending, pause requests are ignored, but unpausing still goes through.
		if(resultShowTime > 0 && isPause) {
			return;
		}

		CCommon.isPaused = isPause;
		Debug.Log("pause " + CCommon.isPaused);
		if(isPause == true) {
			// A timeScale of zero freezes physics and scaled deltaTime, while scripts check
			// isPaused to skip their own updates.
			Time.timeScale = 0;
		}
		else {
			Time.timeScale = 1;
		}
	}

}
