/*
 * Base for looping guest animations. While a target is set, time runs forward and back, and
 * TweenVar turns it into a progress value from 0 to 1. The subclass's Acting applies that value to
 * the target each frame. Play sets the target and enables the component, and Stop clears the
 * target and disables it.
 */
using UnityEngine;
using Holoville.HOTween;

abstract class GuestActBase : MonoBehaviour, IGuestAnim {
	public float duration = 0.3f;
	public EaseType ease = EaseType.EaseOutSine;
	protected float time;
	int dir = 1;
	protected Transform guest;
	protected float progress;
	TweenVar anim;

	public abstract void Acting();

	void Awake(){
		// Built from duration at Awake, so later changes to duration have no effect.
		anim = new TweenVar(0, 1, duration);
	}

	protected virtual void Start(){  }

	void Update(){
		if(guest != null){
			time += dir * Time.deltaTime;
			progress = anim.Update(time);

			// Turns the direction around at each end, so progress goes back and forth between 0
			// and 1.
			if(progress >= 1 && dir > 0) dir = -1;
			if(progress <= 0 && dir < 0) dir = 1;

			Acting();
		}
	}

	public virtual void Play(Transform guest){
		this.guest = guest;
		enabled = true;
	}

	public void Stop(){
		guest = null;
		enabled = false;
	}
}
