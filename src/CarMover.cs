/*
 * Slides one randomly chosen car from a serialized list across a horizontal span, hiding the
 * others, and invokes onFinishMoving when the move completes. Move keeps the car's current y and
 * z, replaces x with the car's startX and endX, and starts a MovingCoroutine in local or world
 * space. The duration is random between minDuration and maxDuration. OnEnable hides every car and
 * re-arms the random start, so the first move after each enable can begin part way along its path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CarMover : MonoBehaviour
{
    [SerializeField]
    private bool isLocal;

    [SerializeField]
    private float minDuration;

    [SerializeField]
    private float maxDuration;

    [SerializeField]
    private bool unscaledTime;

    /// <summary>
    /// This is a one-shot flag used by GetStartProgression. It is reloaded from
    /// startRandomlyAtFirstMove on every enable.
    /// </summary>
    private bool shouldStartRandomly;

    [SerializeField]
    private bool startRandomlyAtFirstMove = true;

    [SerializeField]
    private List<Car> cars = new List<Car>();

    /// <summary>
    /// Holds one car's transform and the x values of its span. The name field is not read by this
    /// class.
    /// </summary>
    [Serializable]
    private struct Car
    {
        [SerializeField]
        private string name;

        [SerializeField]
        public Transform transform;

        [SerializeField]
        public float startX;

        [SerializeField]
        public float endX;
    }

    [SerializeField]
    private UnityEvent onFinishMoving = new UnityEvent();

    public void OnEnable()
    {
        ShowCar(null);
        shouldStartRandomly = startRandomlyAtFirstMove;
    }

    public void Move()
    {
        // The integer Random.Range excludes its upper bound, so the index falls in 0..Count-1. An
        // empty list makes the indexer throw.
        var car = cars[UnityEngine.Random.Range(0, cars.Count)];
        Move(car);
    }

    private void Move(Car car)
    {
        var position = isLocal ? car.transform.localPosition : car.transform.position;
        var fromPosition = position;
        var toPosition = position;
        fromPosition.x = car.startX;
        toPosition.x = car.endX;

        // The float Random.Range includes both ends.
        var duration = UnityEngine.Random.Range(minDuration, maxDuration);
        // The chosen car is made visible before its coroutine starts, and all other cars are
        // hidden.
        ShowCar(car.transform.gameObject);

        if (isLocal)
        {
            StartCoroutine(
                MovingCoroutine.MoveLocal(
                    car.transform,
                    fromPosition,
                    toPosition,
                    duration,
                    unscaledTime,
                    GetStartProgression(),
                    () =>
                    {
                        onFinishMoving.Invoke();
                    }));
        }
        else
        {
            StartCoroutine(
                MovingCoroutine.MoveWorld(
                    car.transform,
                    fromPosition,
                    toPosition,
                    duration,
                    unscaledTime,
                    GetStartProgression(),
                    () =>
                    {
                        onFinishMoving.Invoke();
                    }));
        }
    }

    private void ShowCar(GameObject car)
    {
        // Every car is deactivated first. Passing null therefore leaves all cars hidden.
        foreach(var item in cars)
        {
            item.transform.gameObject.SetActive(false);
        }

        if (car != null)
        {
            car.SetActive(true);
        }
    }

    /// <summary>
    /// When armed, returns a random value from 0 to 1 and disarms itself, so only the first move
    /// gets it. Every later move starts at 0.
    /// </summary>
    private float GetStartProgression()
    {
        if (shouldStartRandomly)
        {
            shouldStartRandomly = false;
            return UnityEngine.Random.value;
        }

        return 0;
    }
}
