/*
 * A pickup placed by CreateItem through Reset. When it touches the object tagged movingcat, it
 * applies its effect by type, asks that cat to play a matching pickup effect, and deactivates.
 * Touching the meat remove area only deactivates it.
 */
using UnityEngine;

public class CItem : MonoBehaviour {

	public enum enumItemType {
		apple, score, arrow
	};

	public enumItemType type;

	GameObject mCat;
	GameObject gameMode;

	// Use this for initialization
	void Start () {
		mCat = GameObject.Find("GameMode/movingCat_Prefab");
		gameMode = GameObject.Find("GameMode");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Reset(Vector3 pos) {
		transform.position = pos;
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.CompareTag("meatRemoveArea")) {
			gameObject.SetActive(false);
		}

		if(coll.gameObject.CompareTag("movingcat")) {
			if(type == enumItemType.score) {	// 점수보너스
				// 점수 추가
				CCommon.curScore += 100;
				CRealTimeRank.score = CCommon.curScore;
				if(mCat != null) {
					mCat.SendMessage("startGetEft", enumGetType.GT_SCORE);
				}
			}
			if(type == enumItemType.apple) {				// 사과 추가
				// 사과 개수 추가
				gameMode.SendMessage("AddApple");
				if(mCat != null) {
					mCat.SendMessage("startGetEft", enumGetType.GT_ADDFRUIT);
				}
			}
			if(type == enumItemType.arrow) {				// 완전꽂히는 화살 추가
				// The speed arrow lasts 5 seconds; CGameMode counts it down, and in the meantime
				// CBasketCat halves its fire delay and shows its speed sprite.
				CCommon.speedArrowTime = 5;
				if(mCat != null) {
					mCat.SendMessage("startGetEft", enumGetType.GT_SPEEDARROW);
				}
			}
			gameObject.SetActive(false);
		}
	}
}
