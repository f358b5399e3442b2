/*
 * Adds up frame time and reports when it reaches a threshold, then starts over.
 */
using UnityEngine;
class Clock {
	float time;
	
	/// <summary>
	/// past is only read. On a hit, time goes back to 0 and any overshoot is dropped.
	/// </summary>
	public bool Ding(ref float past){
		time += Time.deltaTime;
		
		if(time >= past){
			Clear();
			return true;
		}
		
		return false;
	}
	
	public void Clear(){
		time = 0;
	}
}
