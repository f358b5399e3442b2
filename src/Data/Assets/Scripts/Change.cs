/*
 * Turns the time since Reset into 0..1 over duration; 0.15 s of 0.3 gives 0.5.
 */
using UnityEngine;

[System.Serializable]
class Change {
	public float duration = 0.3f;
	float time;

	public void Initialize(){
		Reset();
	}

	public void Reset(){
		time = 0;
	}

	public void Update(out float t){
		time += Time.deltaTime;
		t = Mathf.Clamp01(time / duration);
	}
}
