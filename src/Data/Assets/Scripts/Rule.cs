/*
 * Base for score rules. Check runs on each point and Reset turns isCheck back on, which subclasses
 * turn off to stop their checks.
 */
using UnityEngine;

public interface IRule{
	void Check(int score);
}

class Rule : MonoBehaviour, IReplay, IRule {
	protected bool isCheck = true;

	public virtual void Check(int score){}

	protected virtual void Awake(){}
	
	public virtual void Reset(){
		isCheck = true;
	}
}
