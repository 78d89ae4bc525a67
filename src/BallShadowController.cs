/*
 * Keeps a shadow under the ball. Each frame the shadow follows the ball's x and shrinks with
 * vertical distance, from full size at 0 to nothing at ballMaxDistane.
 */
using UnityEngine;

public class BallShadowController : MonoBehaviour {

    [SerializeField]
    private Transform ballTransform;

    [SerializeField]
    private float ballMaxDistane = 7;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        float distanceToBall = Mathf.Abs(ballTransform.position.y - transform.position.y);
        // Lerp clamps t, so a distance of 3.5 out of 7 gives scale 0.5, and anything past 7 stays
        // at 0.
        float newScale = Mathf.Lerp(1f, 0f, distanceToBall / ballMaxDistane);

        Vector3 newPos = transform.position;
        newPos.x = ballTransform.position.x;
        transform.position = newPos;

        transform.localScale = Vector3.one * newScale;

    }
}
