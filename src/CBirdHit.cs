/*
 * Pooled hit effect placed where a bird was shot. Reset restarts its timers and animation. Half a
 * second later it asks GameMode to spawn an item or a piece of meat at its position, and after 2.5
 * seconds it deactivates itself.
 */
using UnityEngine;

public class CBirdHit : MonoBehaviour {
	
	GameObject gameMode;
	bool createItems;
	
	float itemTime = 0.5f;
	float inactiveTime = 2.5f;

	// Use this for initialization
	void Start () {
		gameMode = GameObject.Find("GameMode");
	}
	
	// Update is called once per frame
	void Update () {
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

		if(inactiveTime > 0) {
			inactiveTime -= Time.smoothDeltaTime;
			if(inactiveTime <= 0) {
				gameObject.SetActive(false);
			}
		}
	}

	void Reset(bool dropItem) {
		createItems = dropItem;
		itemTime = 0.5f;
		inactiveTime = 2.5f;

		Transform hitParent = transform.Find("hit");
		// Only prefabs with a hit/bird_hit child have an animation to restart.
		if(hitParent != null) {	// bird_1_hit_prefab
			Transform hit = hitParent.Find("bird_hit");
			if(hit) {
				Animator animator = (Animator)hit.gameObject.GetComponent(typeof(Animator));
				animator.Play("hit");
			}
		}
	}
}
