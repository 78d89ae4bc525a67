/*
 * Moves the shadow to the ground's height when enabled and keeps its x and z.
 */
using UnityEngine;

public class HoopShadowController : MonoBehaviour
{
  [SerializeField]
  private Transform shadowTransform;

  public void OnEnable()
  {
    var shadowPosition = this.shadowTransform.position;
    shadowPosition.y = Entry.Instance.groundTransform.position.y;
    this.shadowTransform.position = shadowPosition;
  }
}
