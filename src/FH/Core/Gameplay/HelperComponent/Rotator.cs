/*
 * Turns its transform every frame by AngularSpeed (degrees per second about each local axis).
 */
using UnityEngine;

namespace FH.Core.Gameplay.HelperComponent
{
    public class Rotator : MonoBehaviour
    {
        [SerializeField]
        private Vector3 angularSpeed;

        public Vector3 AngularSpeed
        {
            get { return angularSpeed; }
            set { angularSpeed = value; }
        }

        private void Update()
        {
            transform.Rotate(angularSpeed * Time.deltaTime);
        }
    }
}
