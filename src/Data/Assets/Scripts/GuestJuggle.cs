/*
 * Moves a transform back and forth along x or y between its starting coordinate plus negative and
 * plus positive, taking progress from the base class.
 */
using UnityEngine;
using Holoville.HOTween;

class GuestJuggle : GuestActBase {
	public JuggleType type = JuggleType.LeftRight;
	public float positive = 0.5f, negative = 0.5f;
	float axis;
	Vector3 pos;
	float start, end;
	public bool isDirectPlay;

	protected override void Start(){
		base.Start();

		// Makes the inspector value negative once, so 0.5 becomes an offset of -0.5.
		negative *= -1;

		if(isDirectPlay){
			Play(transform);
		} 
	}

	public override void Acting(){
		axis = Mathf.Lerp(start, end, progress);

		if(type == JuggleType.LeftRight)
			pos.x = axis;
		else
			pos.y = axis;
		guest.position = pos;
	}

	public override void Play(Transform guest){
		base.Play(guest);
		// Keeps the other axes at their values from when play started.
		pos = guest.position;

		float now;
		if(type == JuggleType.LeftRight)
			now = guest.position.x;
		else
			now = guest.position.y;

		end = positive + now;
		start = now + negative;

		// Starts at the point in the cycle that matches the current position. With now = 2 and
		// offsets ±0.5, start is 1.5, end is 2.5 and p is 0.5, so time begins at half of duration.
		var p = Mathf.InverseLerp(start, end, now);
		time = duration * p;
	}
}
