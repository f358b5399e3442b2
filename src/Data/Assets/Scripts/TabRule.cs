/*
 * Cuts tabTime by the decrement fraction each time the score hits a multiple of factor, stops at
 * minTabTime, and passes each new value to update.
 */
using UnityEngine;
class TabRule : Rule {
	float tabTime;
	public float startTabTime = 3f;
	public float decrement = 0.15f;
	public event System.Action<float> update;
	
	public float minTabTime = 0.5f;
	public int factor = 10;

	protected override void Awake(){
		tabTime = startTabTime;
	}

	public override void Check(int score)
	{
		if(isCheck && score % factor == 0){
			// Starting at 3 with 0.15, tabTime becomes 2.55 at score 10 and 2.1675 at score 20.
			tabTime *= 1-decrement;
			if(tabTime <= minTabTime){
				tabTime = minTabTime;
				isCheck = false;
			}
			if(update != null)
				update(tabTime);
		}
	}
	
	public override void Reset(){
		base.Reset();
		tabTime = startTabTime;
	}
}
