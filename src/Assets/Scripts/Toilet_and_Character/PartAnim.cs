/*
 * Slides an object to a goal position with an ease-in cubic tween that is kept after it completes,
 * so it can be replayed. Initial must run first: it records the start position and builds the
 * paused tween. Play restarts the tween, Play(bool) runs it forward or backwards, and Reset puts
 * the object back at its start.
 */
using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
class PartAnim
{
    public Transform obj;
    public float duration = 1f;
    public float delay = 0.0f;
    public Transform goal;
    private Vector3 start;
    public Tweener anim;

    public void Initial()
    {
        start = obj.position;
        anim = HOTween.To(obj, duration, new TweenParms()
            .Prop("position", goal.position)
            .AutoKill(false)
            .Ease(EaseType.EaseInCubic));
        anim.Pause();
    }

    public void Play()
    {
        anim.Restart();
    }

    public void Play(bool value)
    {
        if (value)
        {
            anim.PlayForward();
        }
        else
        {
            anim.PlayBackwards();
        }
    }

    public void Reset()
    {
        obj.position = start;
    }
}
