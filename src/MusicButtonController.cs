/*
 * A music on/off toggle. Each enable shows the object that matches SoundManager.MusicOn.
 * SwitchMusic flips and saves the setting, which also enables or disables the LifeTimeMusic source
 * through the change event.
 */
using UnityEngine;
using EVROLIN;

public class MusicButtonController: MonoBehaviour{
    [SerializeField]
    private GameObject musicOnObject;
    [SerializeField]
    private GameObject musicOffObject;

    public void OnEnable()
    {
        CorrectObjects();
    }

    private void CorrectObjects()
    {
        if (SoundManager.MusicOn)
        {
            musicOffObject.SetActive(false);
            musicOnObject.SetActive(true);
        }
        else
        {
            musicOffObject.SetActive(true);
            musicOnObject.SetActive(false);
        }
    }

    public void SwitchMusic()
    {
        SoundManager.MusicOn = !SoundManager.MusicOn;
        CorrectObjects();
    }
}
