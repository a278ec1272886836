using UnityEngine;

/// <summary>
/// Plays the level's sounds: clicks, named clips, the nitrous loop, and the engine, whose pitch Car
/// sets through pichvolume every physics step.
/// </summary>
public class SoundController : MonoBehaviour {

    public AudioSource engineSound;
    public AudioSource nitrousSound;
    public AudioSource effectsSound;
    public AudioClip clickSound;
    public AudioClip[] clips;
    public float pichvolume;
    public static SoundController Static;

    void Awake()
    {
        Static = this;
    }
    void Start()
    {
        // The listener volume outlives the level that muted it, so each level starts with sound on.
        resetListner();
    }
    void Update()
    {
        engineSound.pitch = pichvolume;
    }
    public void PlayClickSound()
    {
        effectsSound.PlayOneShot(clickSound);
    }
    public void playSoundFromName(string clipName)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == clipName)
            {
                effectsSound.PlayOneShot(clip);
            }
        }
    }
    public void playNitrousSound()
    {
        // Called every boosting step, so the loop only starts when it is not already playing.
        if (!nitrousSound.isPlaying)
        {
            nitrousSound.Play();
        }
    }
    public void stopNitrousSound()
    {
        nitrousSound.Stop();
    }
    public void muteSounds()
    {
        AudioListener.volume = 0;
    }
    public void resetListner()
    {
        AudioListener.volume = 1;
    }
}
