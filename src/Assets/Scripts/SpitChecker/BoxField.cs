/*
 * Describes a rectangle of width by height centred on a transform. Init must run before use: it
 * caches the corners and a Rect from the centre's position at that moment. Check returns a 2D
 * collider overlapping that area.
 */
using System;
using UnityEngine;

[System.Serializable]
class BoxField
{
    public Transform center;
    public float width = 0.8f;
    public float height = 0.2f;

    public Rect rect
    {
        get;
        private set;
    }
    Vector2 lb;
    Vector2 rt;

    public void Init()
    {
        Vector3 ex = new Vector3(width, height, 0f) * 0.5f;
        lb = center.position - ex;
        rt = center.position + ex;
        // Same box as lb and rt; for example, a centre of (0, 0) with 0.8 by 0.2 gives x from -0.4
        // to 0.4.
        rect = new Rect(center.position.x - width / 2f, center.position.y - height / 2f, width, height);
    }

    public Collider2D Check()
    {
        return Physics2D.OverlapArea(lb, rt);
    }
}
