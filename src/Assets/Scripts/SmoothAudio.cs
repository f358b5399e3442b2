/*
 * Plays one looping clip with fades and one-shot clips found by name, through the static instance
 * set in Awake. Update moves the loop volume toward its target by deltaTime/fadeTime each frame,
 * so a fade takes fadeTime seconds; stopLoop only sets the target, and the source stops once the
 * volume reaches 0.
 */
using UnityEngine;

class SmoothAudio : MonoBehaviour
{
    public static SmoothAudio instance = null;
    public AudioClip[] clips;
    public float fadeTime = 1f;
    AudioSource loop;
    AudioSource once;
    float loopVolume;

    void Awake()
    {
        instance = this;
        loop = gameObject.AddComponent<AudioSource>();
        loop.loop = true;
        once = gameObject.AddComponent<AudioSource>();
    }

    public static void PlayLoop(AudioClip clip)
    {
        instance.loop.clip = clip;
        instance.loop.volume = 0f;
        instance.loop.Play();
        instance.loopVolume = 1f;
    }

    public static void stopLoop()
    {
        instance.loopVolume = 0f;
    }

    public void PlayExistClip(string name)
    {
        once.PlayOneShot(System.Array.Find(clips, clip => clip.name == name));
    }

    void Update()
    {
        loop.volume = Mathf.MoveTowards(loop.volume, loopVolume, Time.deltaTime / fadeTime);
        if (loop.isPlaying && loop.volume <= 0f && loopVolume <= 0f)
        {
            loop.Stop();
        }
    }
}
