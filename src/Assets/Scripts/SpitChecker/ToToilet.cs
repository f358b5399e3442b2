/*
 * Moves guests to a destination with a reusable pool of Run objects. AddGuest reuses any Run that
 * is not enabled, or creates a new one. Update advances every Run each frame. When a Run arrives,
 * the guest is despawned and one of two score sounds plays at random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PathologicalGames;

class ToToilet : MonoBehaviour
{
    public float speed = 10f;
    public float acc = 2f;
    public SpawnPool pool;

    List<Run> acts;

    void Awake()
    {
        acts = new List<Run>(5);
    }

    public void AddGuest(Character c, Vector3 destination)
    {
        Run ready = FindFree();
        if (ready == null)
        {
            ready = new Run();
            ready.finished += RunFinished;
            acts.Add(ready);
        }
        ready.Begin(c.transform, destination);
    }

    void RunFinished(Transform obj)
    {
        pool.Despawn(obj);
        bool isNormal = UnityEngine.Random.value <= 0.5f;
        SmoothAudio.instance.PlayExistClip(isNormal ? "Score1" : "Score2");
    }

    Run FindFree()
    {
        // Returns the first idle Run, or null when all are busy.
        return acts.Find(one => !one.enabled);
    }

    void Update()
    {
        if (acts.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < acts.Count; i++)
        {
            acts[i].Update();
        }
    }
}

/// <summary>
/// Moves a transform along a straight line with speed rising over time, and raises finished when it
/// comes within one unit of the destination.
/// </summary>
class Run
{
    public float speed;
    /// <summary>
    /// Static, so every Run shares the same acceleration.
    /// </summary>
    public static float acc = 50f;

    public event System.Action<Transform> finished;

    public bool enabled { get; private set; }

    Vector3 dir;
    Vector3 des;
    Transform xform;

    public Run()
    {
        enabled = false;
    }

    public void Begin(Transform charaXform, Vector3 destination)
    {
        enabled = true;
        des = destination;
        // dir is the whole start-to-destination vector, fixed at Begin.
        dir = destination - charaXform.position;
        xform = charaXform;
    }

    public void Update()
    {
        if (enabled)
        {
            speed += Time.deltaTime * acc;
            // dir is not normalized, so longer trips move faster: at speed 1, a 10-unit trip
            // advances 10 units per second.
            xform.position += dir * speed * Time.deltaTime;
            if (Vector3.Distance(xform.position, des) <= 1f)
            {
                End();
            }
        }
    }

    void End()
    {
        // enabled is cleared before finished fires, so FindFree treats this Run as free from that
        // point on.
        enabled = false;
        if (finished != null)
        {
            finished(xform);
        }
        xform = null;
        speed = 0f;
    }
}
