/*
 * On each enable, shows the coin with probability chance at a random local x and y between 0 and
 * maxPosition, or hides it otherwise. Practice mode always hides it.
 */
using System;
using UnityEngine;

public class CoinSpawner : MonoBehaviour
{
    [SerializeField]
    private Vector2 maxPosition;

    [SerializeField]
    private GameObject coinObject;

    [SerializeField]
    private float chance = 0.5f;

    public void OnEnable()
    {
        // Random.value lies in [0, 1], so a chance of 1 always reaches SpawnCoin.
        if (UnityEngine.Random.value <= chance)
        {
            SpawnCoin();
        }
        else
        {
            coinObject.SetActive(false);
        }
    }

    private void SpawnCoin()
    {
        if (Entry.Instance.gameModes.Mode == GameModes.GameMode.Practice)
        {
            coinObject.SetActive(false);
            return;
        }

        float x = UnityEngine.Random.Range(0f, maxPosition.x);
        float y = UnityEngine.Random.Range(0f, maxPosition.y);

        // Only x and y are replaced, so the coin keeps its local z.
        var localPosition = coinObject.transform.localPosition;
        localPosition.x = x;
        localPosition.y = y;

        coinObject.transform.localPosition = localPosition;

        coinObject.SetActive(true);
    }
}
