/*
 * Combo counts consecutive correct serves, shows the count and plays a rising tone. Each Add
 * restarts a pop-in scale animation driven by Change. The group then waits, and if no Add arrives
 * within the wait it breaks the combo and hides the group. ComboAudio raises the tone index when
 * the guest differs from the one it remembered, stops at the last clip, and starts over from the
 * first clip on Break.
 */
using UnityEngine;
using Holoville.HOTween;

class Combo : MonoBehaviour {
	public enum HintState{Disappear, PopIn, Wait}

	public Transform comboGroup;
	public Change change;
	public float cd = 2;
	public tk2dTextMesh label;
	public ComboAudio cAudio;
	int value;
	HintState state;
	float t;
	float waitTime;

	void Start(){
		change.Initialize();
		// cd is cut by the pop-in length so that pop-in plus Wait add up to the configured cd. For
		// example, cd 2 and duration 0.5 leave 1.5 seconds in Wait.
		cd -= change.duration;
	}

	public void Add(ref string guestName){
		cAudio.Play(ref guestName);
		value++;
		UpdateLabel();
		state = HintState.PopIn;
		// Restarts the pop-in from zero even if it is mid-animation, and resets the countdown to
		// the break.
		change.Reset();
		waitTime = 0;
	}

	void UpdateLabel(){
		label.text = value.ToString();
	}

	public void Break(){
		value = 0;
		UpdateLabel();
		cAudio.Break();
	}

	void Update(){
		switch(state){
		case HintState.PopIn:
			change.Update(out t);
			comboGroup.localScale = t * Vector3.one;

			if(t >= 1){
				// Rewinds change so the next PopIn starts again from scale 0.
				change.Reset();
				state = HintState.Wait;
			}
			break;
		case HintState.Wait:
			waitTime += Time.deltaTime;

			if(waitTime > cd){
				waitTime = 0;
				Break();
				state = HintState.Disappear;
				// Disappear has no case in Update, so the group stays at zero scale until the next
				// Add.
				comboGroup.localScale = Vector3.zero;
			}
			break;
		}
	}
}

class ComboAudio : MonoBehaviour{
	public AudioClip[] tones;
	int index;
	AudioSource source;
	string lastGuest;
	bool isMax;
	
	void Awake(){
		if(source == null) source = gameObject.AddComponent<AudioSource>();
	}
	
	public void Play(ref string guestName){
		// lastGuest is set only while it is empty, so later guests are compared with the first one
		// recorded.
		if(string.IsNullOrEmpty(lastGuest))
			lastGuest = guestName;
		
		if(!isMax && lastGuest != guestName){
			UpTone();
		}
		
		// tones must have at least one clip.
		source.PlayOneShot(tones[index]);
	}
	
	void UpTone(){
		index ++;
		if(index >= tones.Length){
			index = tones.Length - 1;
			isMax = true;
		}
	}
	
	public void Break(){
		isMax = false;
		index = 0;
	}
}
