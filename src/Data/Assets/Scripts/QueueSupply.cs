/*
 * Holds the names of unlocked guests that are waiting to join the queue. GetStartQueue makes a new
 * waiting list, moves one random locked guest into it, then draws length more locked guests for
 * the starting queue. GetNextGuest takes a random waiting name, and FinishToilet puts a name back.
 */
using UnityEngine;
using System.Collections.Generic;

class QueueSupply : MonoBehaviour {
	[HideInInspector]
	public GuestManager gm;

	List<string> waitGuests;
	/// <summary>
	/// Returns the live list itself, so Clear empties what callers hold too.
	/// </summary>
	public List<string> unlocks{get{return waitGuests;}}

	void Start(){
	}

	public List<string> GetStartQueue(int length){
		var res = new List<string>(length);
		// A new list on each call, so this must run before FinishToilet or GetNextGuest. The
		// locked pool needs at least length + 1 names.
		waitGuests = new List<string>(10);
		FinishToilet(gm.randLockedGuest);

		for(int i = 0; i < length; i++){
			res.Add(gm.randLockedGuest);
		}
		return res;
	}

	public string GetNextGuest(){
		return gm.GetRandCharacterFrom(ref waitGuests);
	}

	public void FinishToilet(string guest){
		waitGuests.Add(guest);
	}

	public void Clear(){
		waitGuests.Clear();
	}
}
