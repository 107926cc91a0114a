using UnityEngine;

public class CCloudMove : MonoBehaviour {

	Vector3 position;
	float speed;

	// Use this for initialization
	void Start () {
		position.x = Random.Range(-800.0f, 800);
		position.y = Random.Range(-50.0f, 350);
		position.z = 3;
		speed = Random.Range(5.0f, 10.0f);
	}
	
	// Update is called once per frame
	void Update () {
		// Clouds drift left and wrap from -800 to between 800 and 999 with a new speed.
		position.x -= Time.smoothDeltaTime * speed;

		if(position.x < -800) {
			position.x += 1600 + Random.Range(0, 200);
			speed = Random.Range(5.0f, 10.0f);
		}

		transform.position = position;
	}
}
