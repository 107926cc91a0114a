// Stand-in for the NGUI user-interface library: a label's text and the two tweens that the title
// screen plays, moving from `from` to `to` over `duration` in Update. Nothing is drawn.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	float factor;
	int direction;	// 1 forward, -1 in reverse, 0 before the first Play

	public void Play() {
		direction = 1;
	}

	public void PlayReverse() {
		direction = -1;
	}

	void Update() {
		if (direction != 0) {
			factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
			Sample(factor);
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void Sample(float factor) {
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener {
	public float from, to, value;

	protected override void Sample(float factor) {
		value = from + (to - from) * factor;
	}
}
