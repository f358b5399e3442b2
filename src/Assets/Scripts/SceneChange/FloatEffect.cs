/*
 * Moves a transform back and forth along the world up or down axis, using an endlessly looping
 * linear yoyo tween over the given distance and duration. The constructor builds the tween and
 * pauses it. Begin and End resume and pause it. ChangePos kills the tween, moves the object and
 * builds a new tween from the new position.
 */
using UnityEngine;
using Holoville.HOTween;

class FloatEffect
{
    Transform sprite;
    Tweener tween;
    float duration;
    float distance;
    Vector3 dir;

    public FloatEffect(Transform thing, float duration, bool isUp, float distance)
    {
        sprite = thing;
        dir = isUp ? Vector3.up : Vector3.down;
        this.duration = duration;
        this.distance = distance;
        // The offset is relative, so the motion is measured from wherever the transform sits when
        // the tween is built.
        tween = HOTween.To(sprite, duration, new TweenParms().Prop("position", distance * dir, true)
            .Ease(EaseType.Linear).Loops(-1, LoopType.Yoyo));
        End();
    }

    public Vector3 pos
    {
        get
        {
            return sprite.position;
        }
        set
        {
            sprite.position = value;
        }
    }

    public void Begin()
    {
        tween.Play();
    }

    public void End()
    {
        tween.Pause();
    }

    public void ChangePos(Vector3 pos)
    {
        // The old tween is killed first because its relative motion was measured from the previous
        // position.
        tween.Kill();
        this.pos = pos;
        tween = HOTween.To(sprite, duration, new TweenParms().Prop("position", distance * dir, true)
            .Ease(EaseType.Linear).Loops(-1, LoopType.Yoyo));
    }
}
