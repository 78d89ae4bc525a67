/*
 * Restarts the shared confetti particle system from its beginning.
 */
using UnityEngine;

public class ConfettiTriggerer : MonoBehaviour
{
    public void Trigger()
    {
        ParticlesSystemRestarter.ForcePlayFromBegin(Entry.Instance.confetti);
    }
}
