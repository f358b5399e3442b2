/*
 * Unlocks one new guest each time the score passes goal, then raises goal by increment. The new
 * name goes into the supply's waiting list, and checks stop once every guest is unlocked.
 */
using UnityEngine;
class GuestRule : Rule {
	public GuestManager guestM;
	public QueueSupply supply;
	int goal;

	public int startGoal = 15;
	public int increment = 10;

	protected override void Awake(){
		base.Awake();
		goal = startGoal;
		supply.gm = guestM;
	}

	public override void Check(int score){
		// With start 15 and increment 10, unlocks happen at scores 16, 26, 36 and so on.
		if(isCheck && score > goal){
			goal += increment;
			var name = guestM.randLockedGuest;
			supply.FinishToilet(name);

			if(guestM.isAllUnlocked)
				isCheck = false;
		}
	}

	public override void Reset(){
		base.Reset();
		goal = startGoal;

		print("已经解锁的角色有: " + supply.unlocks.Count);

		// Must come before Clear, because unlocks is the same list that Clear empties.
		guestM.Reset(supply.unlocks);
		supply.Clear();
	}
}
