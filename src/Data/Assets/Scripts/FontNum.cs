/*
 * Draws an integer as a row of digit sprites spawned from a pool, choosing each sprite by the
 * digit character's name. Setting number redraws the row. Sprites are spawned only when the text
 * grows longer than the sprites already held. They are never despawned, and any that are not
 * needed are deactivated.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using System.Text.RegularExpressions;

class FontNum : MonoBehaviour {
	public SpawnPool pool;
	public float charWidth = 1f;
	public float scale = 2f;
	public Color color = Color.white;
	public NumAlign align = NumAlign.Center;
	public string format = "0000000";
	public bool isFormat;
	
	Regex r = new Regex("[0-9]+");
	int m_num;
	string str;
	List<tk2dSprite> nums;
	Vector3 tempPos = Vector3.zero;
	public int number{
		get{ return m_num; } 
		set{ 
			// The string of any int contains a digit, so every assignment is stored and redrawn.
			if(r.IsMatch(value.ToString())){
				m_num = value; 
				Show();
			}
		}
	}

	public int length{get;private set;}

	void Awake(){
		nums = new List<tk2dSprite>(4);
		// Width is scaled once here, matching the scale that each sprite gets when it is spawned.
		charWidth *= scale;
	}

	void Show(){
		if(isFormat)
			str = number.ToString(format);
		else
			str = number.ToString();

		var cs = str.ToCharArray();
		length = cs.Length;
		bool isOdd = length % 2 != 0;
		
		if(length >= nums.Count){
			for(int i = nums.Count; i < length; i++) {
				// The pool needs a prefab named "Num", and its collection needs sprites named "0"
				// to "9".
				tk2dSprite obj = pool.Spawn(pool.prefabs["Num"]).GetComponent<tk2dSprite>();
				obj.transform.parent = transform;
				obj.transform.localScale *= scale;
				obj.color = color;
				nums.Add(obj);
			}
		}
		
		for(int i = 0; i < nums.Count; i++) {
			if(i < length){
				nums[i].SetSprite(cs[i].ToString());
				
				switch(align){
				case NumAlign.Center:
					// Centres the row on x = 0. With length 3 and charWidth 2, the x values are
					// -2, 0 and 2.
					tempPos.x = (i * charWidth) - ((length * charWidth) / 2f) + (charWidth / 2f);
					break;
				case NumAlign.Left:
					tempPos.x = i * charWidth;
					break;
				}
				nums[i].transform.localPosition = tempPos;
				nums[i].gameObject.SetActive(true);
			} else {
				nums[i].gameObject.SetActive(false);
			}
		}
	}
}
