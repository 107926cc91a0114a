/*
 * Arrow projectile. Reset places it ahead of the shooter's position and sends it right at 600
 * units per second; touching a remove area or a bird deactivates it, and a bird is sent Hit.
 */
using UnityEngine;

public class CArrow : MonoBehaviour {

	GameObject gameModeGameObj;

	// Use this for initialization
	void Start () {
		gameModeGameObj = GameObject.Find("GameMode");
	}
	
	// Update is called once per frame
	void Update () {

	}

	void Reset(Vector3 pos) {
		Rigidbody2D rig = (Rigidbody2D)GetComponent(typeof(Rigidbody2D));
		rig.velocity = new Vector2(600, 0);

		pos.x += 100;
		pos.y -= 20;
		pos.z = -1;
		transform.position = pos;
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.CompareTag("arrowRemoveArea")) {
			gameObject.SetActive(false);
		}

		if(coll.gameObject.CompareTag("bird")) {
			coll.gameObject.SendMessage("Hit");
			gameObject.SetActive(false);
		}
	}
}
