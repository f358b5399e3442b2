/*
 * Runs the queue of guests. Ready spawns length guests stacked upward from headPos, each smaller
 * and drawn behind the one before, records the head and tail slot layouts, and starts the head's
 * animation. Play enters Tab and starts the countdown. In Tab, a timeout or a wrong toilet calls
 * AngryLeave. A correct toilet scores a point, sends the head away, shifts everyone forward one
 * slot, and slides a new guest into the tail slot. Names that leave go back to the supply, and new
 * ones are drawn from it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using Holoville.HOTween;
using System.Collections;

public enum QueueState {None, Ready, Tab, Fullfilling, Endfull, Punish, EndPunish, BeginFullfill, EndFullfill}
public enum Sex{Male, Female}
public enum Direction{Left, Right}

class QueueArea : MonoBehaviour, IReplay {
	public SpawnPool pool;
	QueueState state;
	List<Character> charas;
	static string CharacterPrefab = "Character";
	public static int length = 6;
	public Toilet toilet;
	public ToToilet toToilet;
	public Change fullFill;
	Vector3 tailInsertPos;

	CharacterData tailData, headData;

	float progress;
	public QueueSupply rule;
	/// <summary>
	/// Queue guests get orders 14, 13 and so on, and a leaving guest gets 16 so it draws on top.
	/// </summary>
	const int headOrder = 15;

	public float pixelPerfectScale = 1f;
	public float scaleOffset = 0.05f;

	public Vector3 headPos = Vector3.zero;
	public float minScale = 0.4f;
	public float distanceOffset = 0.5f;
	public Countdown cd;
	public GuestActController actController;
	public SpitUndress spitUndress;

	public Collider[] tabFields;
	Tweener popAnim;
	bool isTabed;
	Character tail;
	const string Timeup = "late";
	const string WrongClick = "wrong";
	string leavingGuest;
	public tk2dSprite popHint;
	public Combo combo;
	Direction tabDir;
	ToiletData tabToilet;

	void Awake(){
		charas = new List<Character>(10);
	}

	void Start(){
		fullFill.Initialize();
		EnableTab(false);

		// Made once with AutoKill off so it can be restarted, then paused until needed.
		popAnim = HOTween.To(popHint.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).AutoKill(false).Ease(EaseType.EaseOutBounce));
		popAnim.Pause();
	}

	public void Ready(){
		var tempPos = Vector3.zero;
		var tempScale = pixelPerfectScale;

		var queue = rule.GetStartQueue(length);
		var tempOrder = headOrder;
		for(int i = 0; i < length; i++){
			// Each guest sits distanceOffset above the one before it.
			tempPos = headPos + (i * distanceOffset * Vector3.up);
			// Scale is multiplied by scaleOffset for each step back and then clamped. With scale
			// 1, offset 0.05 and minimum 0.4, the values are 1, then 0.05 clamped to 0.4, then
			// 0.02 clamped to 0.4, and so on.
			if(i > 0) tempScale *= scaleOffset;
			tempScale = Mathf.Clamp(tempScale, minScale, 1);
			tempOrder--;
			var chara = GenerateGuest(queue[i], ref tempPos, ref tempScale, tempOrder);
			charas.Add(chara);
		}

		// Cloned because a later Set writes into each character's own data, and these stored slot
		// layouts must stay fixed.
		headData = charas.First().data.Clone();
		tailData = charas.Last().data.Clone();

		// A new tail appears 0.2 below the tail slot and slides up into it.
		tailInsertPos = tailData.pos - Vector3.up * 0.2f;

		actController.Act(charas.First());
		state = QueueState.Ready;
	}

	Character GenerateGuest(string name, ref Vector3 pos, ref float scale, int sortingOrder){
		var tran = pool.Spawn(pool.prefabs[CharacterPrefab]);
		var chara = tran.GetComponent<Character>();
		chara.Set(scale, pos, sortingOrder);
		// Throws if the name is not known to GuestManager.
		chara.SetFace(name, rule.gm.GetSex(name));
		return chara;
	}

	void Update(){
		UpdateState();
	}

	void UpdateState(){
		switch(state){
		case QueueState.Tab:
			if(cd.isOver)
				AngryLeave();

			if(isTabed){
				cd.Reset();
				isTabed = false;

				// Reads the sex and entry point of the chosen toilet. Leave uses the entry point.
				tabToilet = toilet.GetToilet(tabDir);

				if(charas.First().IsSameGender(tabToilet.sex)){
					Player.instance.Gain();
					Leave(true);
					// Must come after Leave, which sets leavingGuest.
					combo.Add(ref leavingGuest);
					state = QueueState.BeginFullfill;
				} else {
					GameManager.instance.PlayWrongEffect();
					AngryLeave();
				}
			}
			break;
		case QueueState.Punish:
			break;
		case QueueState.BeginFullfill:
			// The head was already removed, so shifting leaves the tail slot free for the new
			// guest.
			UpdateArea();
			var guestName = rule.GetNextGuest();
			tail = GenerateGuest(guestName, ref tailInsertPos, ref tailData.scale, 1);
			state = QueueState.Fullfilling;
			break;
		case QueueState.Fullfilling:
			fullFill.Update(out progress);
			tail.transform.position = Vector3.Lerp(tailInsertPos, tailData.pos, progress);
			if(progress >= 1){
				fullFill.Reset();
				// The new guest joins the list only after its slide, so during Fullfilling the
				// list holds one fewer.
				charas.Add(tail);
				state = QueueState.EndFullfill;
			}
			break;
		case QueueState.EndFullfill:
			state = QueueState.Tab;
			break;
		}
	}

	void AngryLeave(){
		Player.instance.Hurt();
		charas.First().Angry(true);
		Leave(false);
		// Read before cd.Full refills the countdown, so it can still tell a timeout from a wrong
		// tap.
		var v = cd.isOver ? Timeup : WrongClick;
		popHint.SetSprite(v);
		popAnim.Restart();
		StartCoroutine(HideHint());
		cd.Full();
		// No case leaves Punish, so the queue stays there until Ready, Reset or Play is called.
		state = QueueState.Punish;
		EnableTab(false);
	}

	IEnumerator HideHint(){
		yield return new WaitForSeconds(2);
		popHint.transform.localScale = Vector3.zero;
	}
	
	void Leave(bool isToToilet){
		actController.Deact();
		leavingGuest = charas.First().face;
		// The name goes back to the supply so this guest can return later.
		rule.FinishToilet(leavingGuest);

		charas.First().order = headOrder +1;

		if(isToToilet)
			toToilet.AddGuest(charas.First(), tabToilet.point.position);
		else
			spitUndress.Begin(charas.First());
		charas.RemoveAt(0);
	}

	public void OnChooseLeft(){
		// Only records the choice, and UpdateState uses it while in Tab.
		isTabed = true;
		tabDir = Direction.Left;
	}

	public void OnChooseRight(){
		isTabed = true;
		tabDir = Direction.Right;
	}
	
	void UpdateArea ()
	{
		// Goes from the back so each guest reads the data of the one ahead before that data is
		// overwritten. Every guest moves up one slot, and the first gets the head slot.
		for(int i = charas.Count - 1; i >= 0; i--){
			if(i > 0) charas[i].Set(charas[i-1].data);
		}
		charas.First().Set(headData);
		actController.Act(charas.First());
	}

	public void Reset(){
		// Gives every queued name back to the supply before the characters are despawned.
		for(int i = 0; i < charas.Count; i++){
			rule.FinishToilet(charas[i].face);
		}

		charas.Clear();
		pool.DespawnAll();
		state = QueueState.None;
		isTabed = false;

		cd.enabled = false;
		cd.Reset();
	}

	public void Play () {
		state = QueueState.Tab;
		cd.Begin();
		EnableTab(true);
	}

	void EnableTab(bool value){
		for(int i = 0; i < tabFields.Length; i++) tabFields[i].enabled = value;
	}
}
