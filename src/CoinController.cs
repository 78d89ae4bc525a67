/*
 * When a collider tagged "Player" enters the trigger, adds amount to the current game's coins,
 * pops particles and a sound, and deactivates the coin.
 */
using EVROLIN;
using UnityEngine;

public class CoinController : MonoBehaviour
{
    [SerializeField]
    private int amount;

    [SerializeField]
    private ParticleSystem popParticles;

    [SerializeField]
    private SoundEffect popSoundFx;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag != "Player")
        {
            return;
        }

        Entry.Instance.coinsManager.AddCurrentGameCoins(amount);
        // The particles are moved to the coin's parent at the coin's position. That way,
        // deactivating the coin below does not also deactivate them.
        popParticles.transform.SetParent(transform.parent);
        popParticles.transform.position = transform.position;
        popParticles.gameObject.SetActive(true);
        popSoundFx.Play();
        gameObject.SetActive(false);
    }
}
