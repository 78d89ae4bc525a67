/*
 * Component whose Start and Update bodies are empty, so adding it has no effect.
 */
using UnityEngine;

public class QuadSkewer : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
