/*
 * Base class for scenes. Load and UnLoad show or hide every object in objs. Begin, Start and
 * Update are empty hooks for subclasses, and id is the key SceneChange registers the scene under.
 */
using UnityEngine;

class Scene : MonoBehaviour, Iscene
{
    public GameObject[] objs;

    public string id = string.Empty;

    protected virtual void Start()
    {
    }

    public virtual void Load()
    {
        SetVisible(true);
    }

    public void UnLoad()
    {
        SetVisible(false);
    }

    void SetVisible(bool value)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].SetActive(value);
        }
    }

    public virtual void Begin()
    {
    }

    protected virtual void Update()
    {
    }
}
