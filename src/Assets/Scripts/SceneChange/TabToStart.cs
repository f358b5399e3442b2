/*
 * Runs a start prompt in which two sprites take turns flashing once each while the start object
 * blinks on and off. Begin shows the group and starts the first flash. Update hands over to the
 * other sprite when the current count reaches zero, and it advances both Flash objects, which need
 * a call every frame. End hides the group and stops both flashes.
 */
using UnityEngine;

class TabToStart : MonoBehaviour
{
    public tk2dSprite left;
    public tk2dSprite right;
    public GameObject group;
    
    public float tabFlashCycle = 0.8f;
    Flash[] flashes;
    public GameObject start;
    private bool isStartVisible;
    float next;

    int tab;

    float time;
    
    void Awake()
    {
        flashes = new Flash[2];
        flashes[0] = new Flash(left, tabFlashCycle);
        flashes[1] = new Flash(right, tabFlashCycle);
    }

    public void Begin()
    {
        group.SetActive(true);
        flashes[tab].Begin(1);
    }

    // Update is called once per frame
    void Update()
    {
        // A Flash counts down after each full fade in and out, so zero means this sprite has
        // finished its single flash.
        if (flashes[tab].times <= 0)
        {
            tab = tab == 1 ? 0 : 1;
            flashes[tab].Begin(1);
        }

        // next holds the last toggle time, so start flips visibility every tabFlashCycle seconds,
        // for example every 0.8 s.
        if (Time.time >= next + tabFlashCycle)
        {
            next = Time.time;
            isStartVisible = !isStartVisible;
            start.SetActive(isStartVisible);
        }

        for (int i = 0; i < flashes.Length; i++)
        {
            flashes[i].Update();
        }
    }

    public void End()
    {
        group.SetActive(false);
        for (int i = 0; i < flashes.Length; i++)
        {
            flashes[i].End();
        }
    }
}
