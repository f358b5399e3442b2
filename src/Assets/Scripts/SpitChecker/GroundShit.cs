/*
 * Holds a position and scale picked for the next placed object.
 */
using UnityEngine;

class GroundShit
{
    public Vector3 pos = Vector3.one;
    public float scale;
}
