/*
 * Animates a hoop clone in and out. On enable it slides from hidePosition to showPosition with
 * physics off, then turns its rigidbodies on. Hide waits for hideDelay, turns off physics and the
 * coin, slides back and destroys the object, while Spawn asks HoopsSpawner for the next hoop. Both
 * do nothing on the inactive prototype.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HoopHideAndSpawn : MonoBehaviour
{
  [SerializeField]
  private Transform viewTransform;

  [SerializeField]
  private Vector3 hidePosition;

  [SerializeField]
  private Vector3 showPosition;

  [Space]
  [SerializeField]
  private GameObject coinObject;

  [Space]
  [SerializeField]
  private float animationDuration = 1;

  [SerializeField]
  private float hideDelay = 0.7f;

  [SerializeField]
  private List<Rigidbody2D> rigidbodies = new List<Rigidbody2D>();

  public void OnEnable()
  {
    StartCoroutine(ShowCoroutine());
  }

  public void Spawn()
  {
    if (!this.IsThisPrototype())
    {
      Entry.Instance.hoopsSpawner.SpawnRandomHoop();
    }
  }

  public void Hide()
  {
    if (!this.IsThisPrototype())
    {
      StartCoroutine(HideCoroutine());
    }
  }

  private IEnumerator HideCoroutine()
  {
    yield return new WaitForSeconds(hideDelay);
    this.SetRigidbodiesSimulated(false);
    this.coinObject.SetActive(false);
    yield return MovingCoroutine.MoveLocal(this.viewTransform, this.showPosition, this.hidePosition, this.animationDuration);
    // The delay counts from this call, which comes after the slide was yielded.
    Destroy(this.gameObject, this.animationDuration);
  }

  private IEnumerator ShowCoroutine()
  {
    this.SetRigidbodiesSimulated(false);
    yield return MovingCoroutine.MoveLocal(this.viewTransform, this.hidePosition, this.showPosition, this.animationDuration);
    this.SetRigidbodiesSimulated(true);
  }

  private bool IsThisPrototype()
  {
    // HoopsSpawner keeps its prototype inactive and activates each clone, so only the prototype
    // reads as inactive here.
    return !gameObject.activeSelf;
  }

  private void SetRigidbodiesSimulated(bool simulated)
  {
    for (int i = 0; i < rigidbodies.Count; i++)
    {
      rigidbodies[i].simulated = simulated;
    }
  }
}
