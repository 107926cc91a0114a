using UnityEngine;

public class CSkyMove : MonoBehaviour {

    private Vector3 position;
    private float speed;

	// Use this for initialization
	void Start () {

        position = transform.position;
        speed = -0.1f;
	}
	
	// Update is called once per frame
	void Update () {

        position.y += speed;

        // Speed is per frame. Checking the sign as well stops the direction flipping again every
        // frame while past a bound.
        if (position.y > 1100f && speed > 0)
        {
            speed = -speed;
        }
        if (position.y < -900f && speed < 0)
        {
            speed = -speed;
        }

        transform.position = position;
	}
}
