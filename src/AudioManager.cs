/*
 * Plays the gameplay music on this object's AudioSource. Start seeds StaticClass.musicVolume from
 * the saved volume and starts the clip. Update then copies that static value onto the source every
 * frame, so any script that changes it changes the music.
 */
using UnityEngine;

// Gameplay music; its volume follows the pause screen's music slider.
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioClip musicClip;
    AudioSource musicSource;

    private void Awake()
    {
        // Only the first instance becomes Instance, but every copy still looks up its own
        // AudioSource.
        if (Instance == null)
        {
            Instance = this;
        }
        musicSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        StaticClass.musicVolume = PrefsManager.musicVolume;
        musicSource.clip = musicClip;
        musicSource.volume = PrefsManager.musicVolume;
        musicSource.Play();
    }

    void Update()
    {
        musicSource.volume = StaticClass.musicVolume;
    }

    public void Stop()
    {
        musicSource.Stop();
    }
}
