/*
 * Sets the persistent music's volume, optionally in Awake; LifeTimeMusic holds the request back
 * while a fade-in is running.
 */
using UnityEngine;

public class LifeTimeMusicVolumeSetter : MonoBehaviour
{
    [SerializeField, Range(0, 1)]
    private float volume = 1;
    [SerializeField]
    private bool setAtAwake = true;
    public void Awake()
    {
        if (setAtAwake)
            SetVolume(volume);
    }

    public void SetVolume(float volume)
    {
        LifeTimeMusic.Instance.SetVolume(volume);
    }
}
