/*
 * Head moves one object up by distance and back down once. LogoAnim picks a random head, plays it,
 * and once that head stops waits delay seconds before picking another. The same head can be picked
 * again.
 */
using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
class Head{
	public Transform obj;
	public float distance = 1f, duration = 0.5f;

	Vector3 pos;
	float t = 0;
	public bool isPlay{get; private set;}
	TweenVar anim;

	public void Initial(EaseType ease){
		pos = obj.position;
		float nowPos = pos.y + distance;
		anim = new TweenVar(pos.y, nowPos, duration);
		anim.easeType = ease;
		isPlay = false;
	}

	int dir = 1;
	public void Update(){
		if(isPlay){
			t += dir * Time.deltaTime;

			// t climbs to 1 and back to 0, and TweenVar maps it to a y between the start and start
			// plus distance.
			pos.y = anim.Update(t);

			obj.position = pos;

			// The direction turns at t = 1, whatever duration is.
			if(dir > 0 && t >= 1) dir = -1;
			if(dir < 0 && t <= 0){
				t = 0;
				dir = 1;
				isPlay = false;
			}
		}
	}

	public void Play(){
		isPlay = true;
		dir = 1;
	}
}

class LogoAnim : MonoBehaviour {
	public Head[] heads;
	public float delay = 5;

	float lastTime;
	Head curHead;
	int next;

	void Start(){
		// ease is read here, after field setup has set it, even though it is declared lower down.
		foreach(var head in heads) head.Initial(ease);
		SetNextHead();
	}

	public EaseType ease = EaseType.EaseInCirc;

	void SetNextHead(){
		next = Random.Range(0, heads.Length);
		curHead = heads[next];
		curHead.Play();
	}

	void Update(){
		if(curHead.isPlay){
			// Updated on every playing frame, so the delay counts from when the head stops.
			lastTime = Time.time;
			curHead.Update();
		} else if(Time.time >= delay + lastTime){
			SetNextHead();
		}
	}
}
