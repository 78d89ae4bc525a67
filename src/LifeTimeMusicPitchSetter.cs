/*
 * Sets the persistent music's pitch, optionally in Awake, so LifeTimeMusic.Instance must already
 * exist by then.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class LifeTimeMusicPitchSetter: MonoBehaviour{
    [SerializeField,Range(0,1)]
    private float pitch = 1;
    [SerializeField]
    private bool setAtAwake = true;
    public void Awake()
    {
        if (setAtAwake)
            SetPitch(pitch);
    }

    public void SetPitch(float pitch)
    {
        LifeTimeMusic.Instance.SetPitch(pitch);
    }
}
