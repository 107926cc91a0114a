/*
 * Drops the object at 1400 units per second until it rests at y -200, spawning a dust effect once
 * on landing that is destroyed after one second.
 */
using UnityEngine;

public class CFallCatMove : MonoBehaviour {

	Vector3 position;
	bool dustEftShow = false;
	Object dustEft;

	// Use this for initialization
	void Start () {
		position = transform.position;
		dustEft = Resources.Load("eft/EftPrefab_fall");
	}
	
	// Update is called once per frame
	void Update () {
		position.y -= 1400 * Time.smoothDeltaTime;
		if(position.y < -200) {
			position.y = -200;

			if(dustEftShow == false) {
				dustEftShow = true;
				Vector3 pos = transform.position;
				pos.z = -4;

				GameObject Eft = (GameObject)Instantiate(dustEft, pos, Quaternion.identity);
				Destroy(Eft, 1);
			}
		}
		transform.position = position;
	}

}
