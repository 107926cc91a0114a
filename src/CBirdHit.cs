using UnityEngine;

public class CBirdHit : MonoBehaviour {
	
	GameObject gameMode;
	bool createItems;
	
	float itemTime = 0.5f;
	float inaTime = 2.5f;

	// Use this for initialization
	void Start () {
		gameMode = GameObject.Find("GameMode");
	}
	
	// Update is called once per frame
	void Update () {
		// Drops meat or an item half a second after the hit, then hides at 2.5 seconds.
		if(itemTime > 0) {
			itemTime -= Time.smoothDeltaTime;
			if(itemTime <= 0) {
				if(createItems == true) {
					gameMode.SendMessage("CreateItem", transform.position);
				}
				else {
					gameMode.SendMessage("CreateMeat", transform.position);
				}
			}
		}

		if(inaTime > 0) {
			inaTime -= Time.smoothDeltaTime;
			if(inaTime <= 0) {
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Timers are reset here because the effect object is reused from a pool.
	/// </summary>
	void Reset(bool ci) {
		createItems = ci;
		itemTime = 0.5f;
		inaTime = 2.5f;

		Transform hitParsant = transform.Find("hit");
		if(hitParsant != null) {	// bird_1_hit_prefab
			Transform hit = hitParsant.Find("bird_hit");
			if(hit) {
				Animator animator = (Animator)hit.gameObject.GetComponent(typeof(Animator));
				animator.Play("hit");
			}
		}
	}
}
