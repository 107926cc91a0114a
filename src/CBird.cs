/*
 * A pooled bird that flies in from the right toward a randomly chosen fruit. Reset picks the
 * target and a start point off screen. For a random lifeTime the bird weaves vertically with a
 * sine or cosine term that shrinks as lifeTime runs out. After that it heads straight at the fruit
 * at 280 units per second. Reaching within 10 units of a fruit that is still active removes the
 * fruit and one CCommon.curFruit, while Hit, sent by an arrow, hands off to the hit effect.
 */
using UnityEngine;

public class CBird : MonoBehaviour {

	public enum enumBirdType {
		red,
		blue,
		black
	};
	
	Vector3 position;
	Vector3 deltaPosition;
	Vector3 targetPosition;
	GameObject targetObj;
	float lifeTime = 1.0f;
	GameObject hit;
	GameObject get;
	public enumBirdType type;
	int whichWay;

	// Use this for initialization
	void Awake () {
	}

	void SetHitObj(GameObject obj) {
		hit = obj;
	}

	void SetGetObj(GameObject obj) {
		get = obj;
	}

	void Start () {
	}

	void Hit() {
		bool dropItem = false;
		// Only black birds make the hit effect drop an item instead of meat.
		if(type == enumBirdType.black) {
			dropItem = true;
		}

		hit.SetActive(false);
		hit.SetActive(true);
		hit.transform.position = transform.position;
		hit.SendMessage("Reset", dropItem);

		gameObject.SetActive(false);
	}

	void Get() {
		// 이펙트 출력
		get.SetActive(true);
		get.transform.position = transform.position;
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(targetObj != null) {
			// The fruit must still be active, so when two birds chase the same fruit it is taken,
			// and curFruit lowered, only once.
			if(targetObj.activeSelf && Vector3.Distance(position, targetPosition) < 10) {
				targetObj.SetActive(false);
				gameObject.SetActive(false);

				get.SetActive(true);
				get.transform.position = transform.position;
				get.SendMessage("Reset");
				CCommon.curFruit--;
			}
		}

		if(lifeTime > 0) {
			lifeTime -= Time.smoothDeltaTime;
			if(lifeTime <= 0) {
				lifeTime = 0;
			}

			if(whichWay == 0) {
				position.y += Mathf.Sin(lifeTime * 2) * lifeTime * 150 * Time.deltaTime;
			}
			else {
				position.y += Mathf.Cos(lifeTime * 2) * lifeTime * 150 * Time.deltaTime;
			}

			// When the weaving ends, the heading is recomputed from the current position, because
			// the vertical drift has moved the bird off its first line.
			if(lifeTime <= 0) {
				deltaPosition = targetPosition - position;
				deltaPosition.Normalize();
				deltaPosition *= 280;
			}
		}

		position += deltaPosition * Time.smoothDeltaTime;
		if(position.y > 300) {
			position.y = 300;
		}
		if(position.y < -100) {
			position.y = -100;
		}

		transform.position = position;

		if(position.x < -700) {
			gameObject.SetActive(false);
		}
	}

	void SetTarget() {
		GameObject[] fruitObj = GameObject.FindGameObjectsWithTag("fruit");
		if(fruitObj.Length > 0) {
			targetObj = fruitObj[Random.Range(0, fruitObj.Length)];
			targetPosition = targetObj.transform.position;
		}
		else {
			// With no active fruit left, targetPosition keeps its previous value, so the bird
			// still flies toward that point.
			targetObj = null;
		}
	}

	void Reset() {
		SetTarget();

		position.x = 750 + Random.Range(0, 100);
		position.y = Random.Range(-100, 360);
		position.z = -1;
		deltaPosition = targetPosition - position;
		deltaPosition.Normalize();
		deltaPosition *= 280;
		transform.position = position;
		lifeTime = Random.Range(1.5f, 2.5f);
		whichWay = Random.Range(0, 2);
	}
}
