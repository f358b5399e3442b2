/*
 * Reads a text resource that holds one guest per line. Each line is split on commas into name, sex
 * and a third field, and the guests are filled into an array.
 */
using UnityEngine;
using System.Collections.Generic;

class GuestDataLoader {
	public string file = string.Empty;
	static Dictionary<string, int> af;

	Guest[] guests;

	public GuestDataLoader(string file){
		var ta = Resources.Load(file, typeof(TextAsset)) as TextAsset;
		var lines = ta.text.Split(new char[]{'\n'});
		var count = lines.Length;
		guests = new Guest[count];

		for(int i = 0; i < count; i++){
			// Every line, including any blank one, must have at least three comma-separated
			// fields, or indexing throws.
			var words = lines[i].Split(new char[]{','});

			guests[i] = new Guest();
			guests[i].name = words[0];
			// Any value other than "M" counts as female.
			guests[i].sex = words[1] == "M" ? Sex.Male : Sex.Female;

			switch(words[2]){
			case "Juggle_H":
				break;
			case "Juggle_V":
				break;
			case "S_H":
				break;
			case "S_V":
				break;
			}
		}
	}
}
