/*
 * Manages two toilet doors that can swap places. Change exchanges the doors' positions and sex
 * values and mirrors both sprites. ToiletData.Initial must run before pos is used, because it
 * caches the sprite transform as the door. Toilet does this in Awake and remembers the left sex so
 * Reset can swap back.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ToiletData
{
    public Direction dir;
    public Sex sex;

    public Transform point;
    public tk2dSprite pic;
    Transform door;

    public Vector3 pos
    {
        get
        {
            return door.position;
        }
        set
        {
            door.position = value;
        }
    }

    public void Initial()
    {
        door = pic.transform;
        pos = door.position;
    }
}

class Toilet : MonoBehaviour
{
    public ToiletData left;
    public ToiletData right;
    Sex srcLeftSex;

    void Awake()
    {
        left.Initial();
        right.Initial();
        srcLeftSex = left.sex;
    }

    /// <summary>
    /// Any direction that does not match left returns right.
    /// </summary>
    public ToiletData GetToilet(Direction dir)
    {
        if (left.dir == dir)
        {
            return left;
        }
        return right;
    }

    public void Change()
    {
        Vector3 srcPos = left.pos;
        Sex srcSex = left.sex;
        left.pos = right.pos;
        left.pic.FlipX = !left.pic.FlipX;
        left.sex = right.sex;
        right.pos = srcPos;
        right.pic.FlipX = !right.pic.FlipX;
        right.sex = srcSex;
    }

    public void Reset()
    {
        // A single Change restores the original layout, because Change undoes itself.
        if (left.sex != srcLeftSex)
        {
            Change();
        }
    }
}
