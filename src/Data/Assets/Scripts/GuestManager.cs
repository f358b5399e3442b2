/*
 * Builds every guest name from the collections as prefix plus 1 to count, records each name's sex,
 * and puts them all in a locked list. randLockedGuest takes a random locked name and removes it.
 * Reset puts the given names back into the locked list.
 */
using UnityEngine;
using System.Collections.Generic;

public enum MaxMin{Max, Min}

[System.Serializable]
class GuestCollection{
	public Sex sex;
	public string prefix = string.Empty;
	public int count = 10;
}

class GuestManager : MonoBehaviour {
	
	public GuestCollection[] collections;
	List<string> lockedGuests;
	/// <summary>
	/// Static, and created again on each Awake, so GetSex only sees the latest load.
	/// </summary>
	static Dictionary<string, Sex> sexManager;

	void Awake(){
		sexManager = new Dictionary<string, Sex>(10);
		LoadLockedGuests();
	}

	public bool isAllUnlocked{
		get { return lockedGuests.Count <= 0; }
	}

	public string randLockedGuest{
		get{ return GetRandCharacterFrom(ref lockedGuests); }
	}

	void LoadLockedGuests(){
		lockedGuests = new List<string>();
		string str = string.Empty;
		foreach(var o in collections){
			for(int i = 1; i <= o.count; i++){
				// Prefix "F" with count 3 gives "F1", "F2" and "F3".
				str = o.prefix + i;
				lockedGuests.Add(str);
				// Names must be unique across all collections, because Add throws on a duplicate.
				sexManager.Add(str, o.sex);
			}
		}

		// The collections are dropped once loaded, so LoadLockedGuests cannot be run again.
		collections = null;
	}

	public string GetRandCharacterFrom(ref List<string> group){
		// The upper bound is exclusive. group must not be empty, or group[0] throws.
		int p = Random.Range(0, group.Count);
		var res = group[p];
		group.RemoveAt(p);
		return res;
	}

	public Sex GetSex(string guest){
		return sexManager[guest];
	}

	public void Reset(List<string> unlocks){
		lockedGuests.AddRange(unlocks);
	}
}
