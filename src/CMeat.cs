/*
 * Handles a meat piece's 2D trigger hits. Touching the remove area takes one counted chicken leg
 * away, never going below zero. Touching the cat scores 10 and counts a leg, and the cat is told
 * to show the meat effect.
 */
using UnityEngine;

public class CMeat : MonoBehaviour {

    private GameObject mCat;

	// Use this for initialization
	void Start () {
        mCat = GameObject.Find("GameMode/movingCat_Prefab");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Reset(Vector3 pos)
    {
        transform.position = pos;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("meatRemoveArea"))
        {
            if (CCommon.curChickenLeg > 0)
            {
                CCommon.curChickenLeg--;
            }

            gameObject.SetActive(false);
        }

        if (coll.gameObject.CompareTag("movingcat"))
        {
            CCommon.curScore += 10;
            CCommon.curChickenLeg++;

            // Every fifth catch resets the count and sets speedArrowTime to 5. For example, a
            // count of 4 goes to 5 on the next catch and then straight back to 0.
            if (CCommon.curChickenLeg == 5)
            {
                CCommon.curChickenLeg = 0;
                CCommon.speedArrowTime = 5f;
            }

            CRealTimeRank.score = CCommon.curScore;

            gameObject.SetActive(false);

            if (mCat != null)
            {
                mCat.SendMessage("startGetEft", enumGetType.GT_MEAT);
            }
        }
    }
}
