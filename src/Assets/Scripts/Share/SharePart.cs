/*
 * Links the game-over screen, the share flow and the border panel. OnSharing hides the border,
 * then waits frame by frame until its group is inactive before letting Share continue.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 连接结束画面、分享和边框
/// </summary>
class SharePart : MonoBehaviour
{
    public Share share;
    public Border border;
    public bool isSharing { get; private set; }

    void Awake()
    {
        share.part = this;
    }

    public void PopBorder()
    {
        border.Show(true);
        border.PlayPop(true);
    }

    public void OnSharing()
    {
        isSharing = true;
        border.PlayPop(false);
        StartCoroutine(ShareWhenHidden());
    }

    IEnumerator ShareWhenHidden()
    {
        // If the group never goes inactive, ContinueShare is never called.
        while (border.group.gameObject.activeSelf)
        {
            yield return null;
        }
        share.ContinueShare();
    }

    public void OnCaptureFinish()
    {
        PopBorder();
    }

    public void OnFinish()
    {
        isSharing = false;
    }

    public void Reset()
    {
        border.Reset();
    }
}
