/*
 * A persistent singleton around the background music AudioSource. The source is enabled only while
 * SoundManager.MusicOn is true, and a coroutine can fade the volume in from zero. SetVolume always
 * records the wanted volume but applies it directly only when no fade is running. The fade reads
 * that field every frame, so a request made mid-fade becomes the fade's target.
 */
using System.Collections;
using UnityEngine;

public class LifeTimeMusic : MonoBehaviour
{
    private AudioSource audioSource;
    public static LifeTimeMusic Instance{ get; set; }

    private bool isWarmingUpVolume = false;
    [SerializeField]
    private float warmUpVolumeDuration = 0.5f;
    
    //current volume is set by the music player
    private float volume = 1.0f;

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            audioSource = GetComponent<AudioSource>();
            audioSource.enabled = EVROLIN.SoundManager.MusicOn;
            EVROLIN.SoundManager.OnAudioSettingChange += SoundManager_OnAudioSettingChange;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    private void SoundManager_OnAudioSettingChange()
    {
        audioSource.enabled = EVROLIN.SoundManager.MusicOn;
    }

    /// <summary>
    /// in case a music player try to set volume while warming up, we should store the request and
    /// wait until warmed up
    /// </summary>
    /// <param name="volume"></param>
    public void SetVolume(float volume)
    {
        this.volume = volume;
        if (!isWarmingUpVolume)
        {
            audioSource.volume = volume;
        }
    }

    public void SetPitch(float pitch)
    {
        audioSource.pitch = pitch;
    }

    public void StartWarmUpVolume(float delay)
    {
        StartCoroutine(WarmUpVolume(delay));
    }
    
    /// <summary>
    /// After the optional delay, volume rises linearly from 0 to the stored volume over
    /// warmUpVolumeDuration, e.g. about 0.4 after 0.25 s with a 0.5 s duration and a target of 0.8.
    /// Lerp clamps, so the last frame lands exactly on the target.
    /// </summary>
    private IEnumerator WarmUpVolume(float delay)
    {
        isWarmingUpVolume = true;
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        var t = 0.0f;
        while (t < warmUpVolumeDuration)
        {
            t += Time.deltaTime;
            audioSource.volume = Mathf.Lerp(0, volume, t / warmUpVolumeDuration);
            yield return null;
        }

        isWarmingUpVolume = false;
    }
}
