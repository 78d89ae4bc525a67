/*
 * Sets Application.targetFrameRate to targetFps once, in Awake.
 */
using EVROLIN;
using UnityEngine;

public class FpsSetter : MonoBehaviour
{
    [SerializeField]
    private int targetFps = 60;

    private void Awake()
    {
        Application.targetFrameRate = targetFps;
    }

    void Update()
    {
    }
}
