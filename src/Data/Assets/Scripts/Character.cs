/*
 * Character drives the tk2dSprite of one queue guest, and CharacterData holds that guest's slot
 * layout (scale, position, sorting order). The queue moves a guest into another slot by passing
 * that slot's CharacterData to Set. Awake must run before Set or SetFace, because it fetches the
 * sprite and creates data.
 */
using UnityEngine;
using Holoville.HOTween;

class CharacterData{
	public float scale;
	public Vector3 pos;
	public int order;

	/// <summary>
	/// All fields are value types, so a shallow copy is fully independent of the source.
	/// </summary>
	public CharacterData Clone(){
		return this.MemberwiseClone() as CharacterData;
	}
}

class Character : MonoBehaviour
{
	public string face{get;private set;}
	public CharacterData data{get;private set;}
	public Sex sex;
	public int id{get{return sprite.spriteId;}}

	tk2dSprite sprite;
	string angryFace;

	void Awake(){
		sprite = gameObject.GetComponent<tk2dSprite>();
		data = new CharacterData();
	}

	void Update(){

	}

	public void Set(float scale, Vector3 pos, int order){
		data.scale = scale;
		data.pos = pos;
		data.order = order;

		sprite.transform.position = pos;
		sprite.SortingOrder = order;
		// MakePixelPerfect resets the sprite's scale before the multiply, so calling Set many
		// times does not compound the scale.
		sprite.MakePixelPerfect();
		sprite.scale *= scale;
	}

	public void Set(CharacterData data){
		Set(data.scale, data.pos, data.order);
	}

	/// <summary>
	/// Changes only the drawn order, not data.order, so a later Set(data) puts back the stored
	/// order.
	/// </summary>
	public int order{ set{ sprite.SortingOrder = value; }} 

	public void SetFace(string guestName, Sex gender){
		face = guestName;
		// The angry sprite is the face name with "A" added, so "G1" switches to "G1A". Both
		// sprites must exist in the collection.
		angryFace = face + "A";
		sex = gender;
		sprite.SetSprite(face);
		 
	}

	public bool IsSameGender(Sex sex){
		return this.sex == sex;
	}

	public void Angry(bool value){
		sprite.SetSprite(value ? angryFace : face);
	}
}
