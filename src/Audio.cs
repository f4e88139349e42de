using UnityEngine;

/// <summary>
/// Holds the game's sounds and plays or stops them by name; nothing plays while the sound setting
/// is off.
/// </summary>
public class Audio : MonoBehaviour
{
    public Sound[] sounds;

    void Start()
    {
        // Each sound gets its own source on this object, set from its data.
        foreach (Sound s in sounds)
        {
            s.soundSource = gameObject.AddComponent<AudioSource>();
            s.soundSource.clip = s.soundClip;
            s.soundSource.volume = s.soundVolume;
            s.soundSource.pitch = s.soundPitch;
            s.soundSource.loop = s.soundLoop;
        }
    }

    public void SoundPlay(string name)
    {
        // GameSound 0 is "Sound Open" in Gui.
        Sound s = System.Array.Find(sounds, x => x.soundName == name);
        if (s != null && Prefs.GameSound == 0)
            s.soundSource.Play();
    }

    public void SoundStop(string name)
    {
        Sound s = System.Array.Find(sounds, x => x.soundName == name);
        if (s != null)
            s.soundSource.Stop();
    }
}
