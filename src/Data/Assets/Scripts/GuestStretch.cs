/*
 * Stretches a transform's x or y scale between scaleChange.x and scaleChange.y as progress goes
 * back and forth, and starts on its own transform in Start.
 */
using UnityEngine;
using Holoville.HOTween;

class GuestStretch : GuestActBase {
	public StretchType type;
	public Vector2 scaleChange = new Vector2(1, 1.8f);
	Vector3 scale;
	float t;

	protected override void Start(){
		base.Start();
		Play(transform);
	}

	public override void Play(Transform guest){
		base.Play(guest);
		// Keeps the axis that does not stretch at its scale from when play started.
		scale = guest.localScale;
	}

	public override void Acting(){
		if(type == StretchType.H)
			scale.x = Mathf.Lerp(scaleChange.x, scaleChange.y, progress);
		else
			scale.y = Mathf.Lerp(scaleChange.x, scaleChange.y, progress);

		guest.localScale = scale;
	}
}
