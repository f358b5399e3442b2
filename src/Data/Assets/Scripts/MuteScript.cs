/*
 * Toggles all audio on and off, and opens the moreGames address.
 */
using UnityEngine;

class MuteScript : MonoBehaviour {
	private bool isMute = false;
	public string moreGames = string.Empty;
	
	public void Mute(){
		isMute = !isMute;
		// AudioListener.volume is global, so this silences every audio source.
		AudioListener.volume = isMute ? 0 : 1;
	}

	public void GetMoreGames(){
		Application.OpenURL(moreGames);
	}
}
