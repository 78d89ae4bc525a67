/*
 * Asks the current background controller to cheer, with sound unless soundFx is cleared.
 */
using UnityEngine;

public class CheeringTriggerer : MonoBehaviour
{
    [SerializeField]
    private bool soundFx = true;

    public void Cheer()
    {
        Entry.Instance.backgroundManager.CurrentBackgroundController.Cheer(soundFx);
    }
}
