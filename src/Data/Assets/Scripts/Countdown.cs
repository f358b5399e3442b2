/*
 * Counts down from the TabRule's tab time while enabled; rule updates change the refill value, not
 * the running time.
 */
using UnityEngine;

class Countdown : MonoBehaviour {
	public TabRule rule;
	float tabTime, time;

	void Awake(){
		rule.update += value => tabTime = value;
	}

	public bool isOver{
		get{ return time <= 0; }
	}

	public void Begin(){
		tabTime = rule.startTabTime;
		Reset();
		enabled = true;
	}

	public void Reset(){
		time = tabTime;
	}

	public void Full(){
		Reset();
		enabled = false;
	}

	void Update(){
		time -= Time.deltaTime;
	}
}
