using UnityEngine;

/// <summary>
/// Raises the chance p of a toilet change every scoreFactor points, up to maxP, and rolls that
/// chance every ruleCheckFactor points. Both factors must be non-zero for the modulo.
/// </summary>
class ToiletRule : Rule {
	float p;
	public float startP = 0.05f;
	public Toilet toilet;
	public int scoreFactor = 10;
	public float maxP = 0.5f;
	public float increment = 0.3f;
	public int ruleCheckFactor = 1;
	
	protected override void Awake(){
		p = startP;
	}
	
	public override void Check(int score)
	{
		if(score % scoreFactor == 0){
			// Starting at 0.05 with 0.3, p becomes 0.065 at score 10 and 0.0845 at score 20.
			p *= 1 + increment;
			
			if(p >= maxP){
				p = maxP;
			}
		}
		
		if(score % ruleCheckFactor == 0){
			NeedChange();
		}
	}
	
	void NeedChange(){
		// A roll happens on each qualifying score, so with ruleCheckFactor 1 there is one roll per
		// point.
		if(Random.value <= p){
			toilet.Change();
		}
	}

	public override void Reset()
	{
		base.Reset();
		p = startP;
		toilet.Reset();
	}
}
