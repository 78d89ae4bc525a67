/*
 * A MonoBehaviour whose Start and Update methods are empty.
 */
using UnityEngine;
using Facebook.Unity;

public class LoginToFacebookService : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}

	
}
