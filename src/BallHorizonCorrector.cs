/*
 * Wraps the ball horizontally across a band centred on the main camera, as wide as the screen plus
 * toleration.
 */
using UnityEngine;

public class BallHorizonCorrector : MonoBehaviour {
    float minX;
    float maxX;

    float screenWidth;

    [SerializeField] float toleration = 1.5f;

    public void Awake() {
		float cameraX = Camera.main.transform.position.x;
        screenWidth = ScreenWidth.Width + toleration;
        minX = cameraX - screenWidth / 2f;
        maxX = cameraX + screenWidth / 2f;
	}

	void Update() {
        Vector3 pos = transform.position;
        // E.g. camera at 0 and width 10: the band is -5.75 to 5.75, so x 6 wraps to -5.5.
        pos.x = Mathf.Repeat(pos.x - minX, screenWidth) + minX;
        transform.position = pos;
	}
}
