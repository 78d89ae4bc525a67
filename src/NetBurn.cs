/*
 * Burns the net when its own hoop is scored while the score manager is on fire: it invokes the
 * particles event, then fades the listed sprites. Subscribing to the score manager's OnScore is
 * tied to enable, and unsubscribing to disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class NetBurn : MonoBehaviour
{
  [SerializeField]
  private ScoreDetector scoreDetector;
  
  [SerializeField]
  private List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();

  [SerializeField]
  private float burnDuration = 0.5f;

  [SerializeField]
  private UnityEvent particlesDelegate = new UnityEvent();

  [Header("Editor")]
  [SerializeField]
  private bool editor_alwaysBurn;

  
	public void OnEnable()
  {
    Entry.Instance.scoreManager.OnScore += ScoreManager_OnScore;
  }

  public void OnDisable()
  {
    // Any exception during unsubscription is swallowed so disabling proceeds.
    try
    {
      Entry.Instance.scoreManager.OnScore -= ScoreManager_OnScore;
    }
    catch (System.Exception)
    {
    }
  }

  private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType,
    int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData)
  {
    // Scores at other hoops are ignored.
    if (scoreDetector != this.scoreDetector)
    {
      return;
    }

    if (!Entry.Instance.scoreManager.IsOnFire)
    {
      return;
    }

    Burn();
  }

  private void Burn()
  {
    particlesDelegate.Invoke();
    StartCoroutine(BurnCoroutine());
  }

  private IEnumerator BurnCoroutine()
  {
    float t = 0;

    // MoveTowards clamps t at burnDuration, so the loop ends once alpha reaches exactly 0. With
    // 0.5 s, alpha is 0.5 at 0.25 s. The color's RGB is black, so the sprites also turn black as
    // they fade.
    while (t < burnDuration)
    {
      t = Mathf.MoveTowards(t, burnDuration, Time.deltaTime);
      float alpha = 1 - t / burnDuration;
      this.SetColor(new Color(0, 0, 0, alpha));
      yield return null;
    }
  }

  private void SetColor(Color color)
  {
    for (int i = 0; i < this.spriteRenderers.Count; i++)
    {
      this.spriteRenderers[i].color = color;
    }
  }
}
