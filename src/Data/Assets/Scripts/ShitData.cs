using UnityEngine;

/// <summary>
/// Plain holder of a z rotation, a two-entry position and a scale.
/// </summary>
class ShitData
{
	public float eulerZ;
	public float[] pos = new float[2];
	public float scale;

}
