/*
 * Creates hoops from an inactive prototype, alternating between the screen edges. Each clone is
 * placed at the left or right edge at a random height and mirrored on x when on the left. Only
 * then is it activated, so its OnEnable code runs at the final position.
 */
using UnityEngine;

public class HoopsSpawner : MonoBehaviour
{
  [SerializeField]
  private GameObject hoopProtoype;

  [SerializeField]
  private float minY;

  [SerializeField]
  private float maxY;

  [SerializeField]
  private bool spawnAtAwake;

  public bool IsLastHoopLeft { get; private set; }

  public void Awake()
  {
    this.hoopProtoype.SetActive(false);
    if (this.spawnAtAwake)
    {
      this.SpawnRandomHoop();
    }
  }

  [ContextMenu("SpawnRandomHoop")]
  public void SpawnRandomHoop()
  {
    var hoopInstance = Instantiate(this.hoopProtoype);
    // IsLastHoopLeft starts false, so the first hoop goes left, the next right, and so on.
    bool isInstanceOnLeft = !this.IsLastHoopLeft;
    float x = isInstanceOnLeft ? ScreenWidth.MinX : ScreenWidth.MaxX;
    // The float overload of Random.Range can return any height from minY to maxY.
    float y = Random.Range(minY, maxY);
    float scaleX = isInstanceOnLeft ? -1 : 1;

    var position = hoopInstance.transform.position;
    position.x = x;
    position.y = y;
    hoopInstance.transform.position = position;

    var hoopInstanceScale = hoopInstance.transform.localScale;
    hoopInstanceScale.x = scaleX;
    hoopInstance.transform.localScale = hoopInstanceScale;

    hoopInstance.SetActive(true);

    this.IsLastHoopLeft = isInstanceOnLeft;
  }
}
