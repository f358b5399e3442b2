/*
 * Maps guest face names to animation components. Each acts entry names a text resource that lists
 * faces separated by commas, spaces or '|'. Act looks up the face, remembers its animation and
 * plays it on the guest, and Deact stops the one it remembered.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
class GuestAct{
	public GuestActBase anim;
	public string file = string.Empty;
}

class GuestActController : MonoBehaviour {
	IGuestAnim curAct;
	public GuestAct[] acts;
	Dictionary<string, IGuestAnim> getAnim;

	void Awake(){
		getAnim = new Dictionary<string, IGuestAnim>(10);
		foreach(var o in acts){
			var ta = Resources.Load(o.file, typeof(TextAsset)) as TextAsset;
			var text = ta.text;
			var words = text.Split(new char[]{',', ' ', '|'});
			for(int i = 0; i < words.Length; i++){
				// Each name may appear only once across all files, because Add throws on a repeat.
				// Adjacent separators such as ", " also give an empty entry.
				getAnim.Add(words[i], o.anim);
			}
		}
	}

	public void Act(Character guest){
		// Throws if the face is not listed in any file.
		curAct = getAnim[guest.face];
		curAct.Play(guest.transform);
	}

	public void Deact(){
		// Act must have run at least once before this call.
		curAct.Stop(); 
	}
}
