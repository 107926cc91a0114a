using UnityEngine;

public class CBirdGet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		pos.y += 300 * Time.smoothDeltaTime;
		transform.position = pos;
	}

	/// <summary>
	/// The pooled effect floats upward and hides itself two seconds after being reset.
	/// </summary>
	void Reset() {
		Invoke("Inactive", 2);
	}

	void Inactive() {
		gameObject.SetActive(false);
	}
}
