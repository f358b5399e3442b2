/*
 * Switches between child Scene components with a fade through a mask sprite, run as a three-step
 * state machine in Update. Start registers each child Scene by id and shows firstScene. ChangeTo
 * stores the target and sets isChanging. Update then raises the mask alpha over changeTime,
 * unloads the current scene and loads the next in one frame, and lowers the alpha again. Finally
 * it calls Begin on the new scene and hides the mask. Awake sets the static instance that other
 * scenes call through.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

class SceneChange : MonoBehaviour
{
    public static SceneChange instance = null;
    public tk2dSlicedSprite mask;
    public float changeTime = 0.8f;
    public string firstScene = "Menu";

    /// <summary>
    /// Maps elapsed time t, in 0..changeTime, to alpha 0..1 with the chosen ease; the fade-out runs
    /// t backwards through the same tween.
    /// </summary>
    TweenVar alphaTween;
    public Dictionary<string, Scene> scenes { get; private set; }
    
    public EaseType ease;
    public enum SceneState
    {
        FadeIn,
        ReleaseAndLoad,
        FadeOut
    }

    SceneState state;
    float t;
    /// <summary>
    /// c starts as the all-zero default color and only its alpha changes, so the mask gets zero
    /// red, green and blue.
    /// </summary>
    Color c;
    Scene nextScene;
    Scene curScene;
    bool isChanging;

    void Awake()
    {
        instance = this;
        alphaTween = new TweenVar(0f, 1f, changeTime);//新建变量
        alphaTween.easeType = ease;
        scenes = new Dictionary<string, Scene>(3);
    }

    void Start()
    {
        foreach (Transform item in transform)
        {
            Scene so = item.GetComponent<Scene>();
            if (so != null)
            {
                // Dictionary.Add throws on a duplicate key, so each child scene needs a distinct
                // id.
                scenes.Add(so.id, so);
            }
        }

        SetCurSceneDir(firstScene);
    }

    public void ChangeTo(string sceneID)
    {
        ChangeTo(scenes[sceneID]);
    }

    public void ChangeTo(Scene s)
    {
        // With no current scene, the target only becomes current; it is neither loaded nor begun
        // here.
        if (curScene == null)
        {
            curScene = s;
            return;
        }
        mask.gameObject.SetActive(true);
        if (curScene.id != s.id)
        {
            nextScene = s;
            isChanging = true;
        }
    }

    void Update()
    {
        if (isChanging)
        {
            UpdateState();
        }
    }

    void UpdateState()
    {
        switch (state)
        {
            case SceneState.FadeIn:
                t += Time.deltaTime;
                c.a = alphaTween.Update(t);
                mask.color = c;
                // Clamping t makes the fade-out start from exactly changeTime: an overshoot to
                // 0.83 with changeTime 0.8 restarts at 0.8.
                if (t >= changeTime)
                {
                    t = changeTime;
                    state = SceneState.ReleaseAndLoad;
                }
                break;

            case SceneState.ReleaseAndLoad:
                // The swap happens in a single frame while the mask is fully opaque.
                curScene.UnLoad();
                nextScene.Load();
                state = SceneState.FadeOut;
                break;

            case SceneState.FadeOut:
                t -= Time.deltaTime;
                c.a = alphaTween.Update(t);
                mask.color = c;
                if (t <= 0f)
                {
                    // Resetting t to 0 and state to FadeIn readies the machine for the next
                    // change.
                    t = 0f;
                    state = SceneState.FadeIn;
                    curScene = nextScene;
                    curScene.Begin();
                    isChanging = false;
                    mask.gameObject.SetActive(false);
                }
                break;

        }
    }

    /// <summary>
    /// Shows a scene at once, with no fade; the previous current scene is not unloaded here.
    /// </summary>
    public void SetCurSceneDir(string name)
    {
        curScene = scenes[name];
        curScene.Load();
        curScene.Begin();
    }

    public void HideScene(string sceneID)
    {
        scenes[sceneID].UnLoad();
    }
}
