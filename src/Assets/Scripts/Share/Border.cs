/*
 * Slides the group transform from its Awake position to des over popTime, and back again. The
 * tween is built on the first PlayPop and kept alive for reuse. PlayPop(true) restarts it forward.
 * PlayPop(false) plays it backwards and then hides the group when the tween completes. Reset
 * returns the group to its start and hides it.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 边框效果脚本
/// </summary>
class Border : MonoBehaviour, IReplay
{
    public Transform group;
    public Transform des;
    private Vector3 start;
    public float popTime = 0.6f;

    Tweener anim;
    bool isPopOut;

    void Awake()
    {
        start = group.position;
    }

    private void InitialAnim()
    {
        EaseType type = EaseType.EaseInCubic;
        // des.position is read once here, so moving des later does not change the target.
        anim = HOTween.To(group, popTime, new TweenParms().Prop("position", des.position)
            .Ease(type)
            .AutoKill(false)
            .OnComplete(OnPopComplete));
        anim.Pause();
    }

    void OnPopComplete()
    {
        if (isPopOut)
        {
            Show(false);
        }
    }

    public void PlayPop(bool value)
    {
        if (anim == null)
        {
            InitialAnim();
        }
        // isPopOut is true only for the backward play, so the completion callback hides the group
        // only after sliding back.
        isPopOut = !value;
        if (value)
        {
            anim.Restart();
        }
        else
        {
            anim.PlayBackwards();
        }
    }

    public void Show(bool value)
    {
        group.gameObject.SetActive(value);
    }

    public void Reset()
    {
        group.position = start;
        Show(false);
    }
}
