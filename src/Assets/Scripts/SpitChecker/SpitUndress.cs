/*
 * Plays the end-of-round sequence for a guest and keeps a saved record of the Shit objects left
 * behind. Awake opens the save file and initializes both box fields, and Start respawns every
 * saved record. Begin picks a random spot in the left or right box and starts a Run toward it.
 * When the Run finishes, Update spawns a Shit with a random rotation, records and saves it, waits
 * waitTime, despawns the guest and tells GameManager the game is over.
 */
using UnityEngine;
using PathologicalGames;
using Holoville.HOTween;

class SpitUndress : MonoBehaviour
{
    public enum SpitState
    {
        None,
        ToGround,
        Spit,
        Leave
    }
    const string ShitPrefab = "Shit";

    Run run;

    public SpawnPool shitPool;
    public SpawnPool guestPool;
    public BoxField left;
    public BoxField right;

    ShitSaver saver;
    SpitState state;
    GroundShit nextShit;
    Transform guest;
    Clock clock;

    public Vector2 eulerBoundry = new Vector2(-45f, 45f);
    public Vector2 scaleBoundry = new Vector2(0.3f, 1f);
    public int max = 50;
    public float waitTime = 1f;

    /// <summary>
    /// Base sprite scale multiplied by each record's scale; a record scale of 0.5 gives 0.284.
    /// </summary>
    static float pixelScale = 0.568f;

    void Awake()
    {
        string file = Application.persistentDataPath + "/shit.bin";
        saver = new ShitSaver(file, max);
        left.Init();
        right.Init();
    }

    void Start()
    {
        run = new Run();
        nextShit = new GroundShit();
        run.finished += run_finished;
        clock = new Clock();
        LoadShits();
    }

    void run_finished(Transform obj)
    {
        guest = obj;
        state = SpitState.Spit;
        SmoothAudio.instance.PlayExistClip("GameOver");
    }

    public void Begin(Character guest)
    {
        state = SpitState.ToGround;
        SetNextShit();
        // run_finished moves the state to Spit when the guest arrives.
        run.Begin(guest.transform, nextShit.pos);
    }

    void Update()
    {
        switch (state)
        {
            case SpitState.ToGround:
                run.Update();

                break;

            case SpitState.Spit:
                // The rotation is a random Z angle within eulerBoundry, -45 to 45 degrees by
                // default.
                float euler = UnityEngine.Random.Range(eulerBoundry.x, eulerBoundry.y);
                Vector3 rotation = new Vector3(0f, 0f, euler);
                // The object spawns at the guest's arrival position, which is within one unit of
                // nextShit.pos rather than exactly on it.
                Vector3 pos = guest.position;
                // Spit lasts one frame: the new object is recorded and the file saved at once,
                // then the state moves to Leave.
                saver.Record(GenerateShit(ref pos, ref rotation, ref nextShit.scale), nextShit.scale);
                saver.Save();
                state = SpitState.Leave;
                break;

            case SpitState.Leave:
                if (clock.Ding(ref waitTime))
                {
                    guestPool.Despawn(guest);
                    state = SpitState.None;
                    GameManager.instance.GameOver();
                }
                break;
        }
    }

    /// <summary>
    /// Respawns every saved record. pos and rotation are reused across iterations, and their z
    /// parts stay at zero.
    /// </summary>
    public void LoadShits()// 加载
    {
        int count = saver.shits.Count;
        if (count <= 0)
        {
            return;
        }
        Vector3 pos = Vector3.zero, rotation = Vector3.zero;
        for (int i = 0; i < count; i++)
        {
            ShitData data = saver.shits[i];
            pos.x = data.pos[0];
            pos.y = data.pos[1];
            rotation.z = data.eulerZ;
            GenerateShit(ref pos, ref rotation, ref data.scale);
        }
    }

    Transform GenerateShit(ref Vector3 pos, ref Vector3 rotation, ref float scale)
    {
        Transform shit = shitPool.Spawn(ShitPrefab, pos, Quaternion.Euler(rotation));
        tk2dSprite pic = shit.GetComponent<tk2dSprite>();
        pic.scale = pixelScale * scale * Vector3.one;
        return shit;
    }

    void SetNextShit()
    {
        // Left or right box is chosen with roughly even odds.
        BoxField bf = UnityEngine.Random.value <= 0.5f ? left : right;
        Rect rect = bf.rect;
        nextShit.pos.x = UnityEngine.Random.Range(rect.xMin, rect.xMax);
        float y = UnityEngine.Random.Range(rect.yMin, rect.yMax);
        nextShit.pos.y = y;
        // Scale grows from the top of the box to the bottom: y at yMax gives 0 and y at yMin gives
        // 1, then the value is clamped to scaleBoundry. With the defaults, the top gives 0.3 and
        // the midpoint 0.5.
        nextShit.scale = Mathf.InverseLerp(rect.yMax, rect.yMin, y);
        nextShit.scale = Mathf.Clamp(nextShit.scale, scaleBoundry.x, scaleBoundry.y);
    }

    void OnDrawGizmos()
    {
    }
}
