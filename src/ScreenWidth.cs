/*
 * Caches the visible world width and left and right x edges of the main orthographic camera,
 * computed in Awake or on the first Width read. For example, size 5 and aspect 0.5 give width 5,
 * and a camera at x 0 gives MinX -2.5 and MaxX 2.5.
 */
using UnityEngine;

public class ScreenWidth : MonoBehaviour {

	private static float width = -1.0f;
	public static float Width {
		get {
			if (width < 0.0f) {
				Compute();
			}
			return width;
		}
	}

	private static float minX = 0.0f;
	public static float MinX {
		get {
			return minX;
		}
		private set {
			minX = value;
		}
	}

	private static float maxX = 0.0f;
	public static float MaxX {
		get {
			return maxX;
		}
		private set {
			maxX = value;
		}
	}

	private void Awake() {
		Compute();
	}

	private static void Compute() {
		Camera camera = Camera.main;
		float cameraX = camera.transform.position.x;
		width = (camera.orthographicSize * 2.0f) * camera.aspect;
		MinX = cameraX - width / 2.0f;
		MaxX = cameraX + width / 2.0f;
	}
}
