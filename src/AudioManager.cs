using UnityEngine;

public class AudioManager
{
    private static AudioManager instance;
    private AudioSource source = new GameObject("AudioManager").AddComponent<AudioSource>();

    public static AudioManager GetInstance()
    {
        if (instance == null)
        {
            instance = new AudioManager();
        }
        return instance;
    }

    public void PlaySound(SoundConfig.SoundConfigRowType row)
    {
        source.PlayOneShot(Resources.Load<AudioClip>("Sound/" + row));
    }
}
