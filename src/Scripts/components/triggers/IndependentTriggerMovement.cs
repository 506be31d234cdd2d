/*
 * Moves and spins its object every frame at fixed rates in local space. Whenever the component is
 * disabled, it snaps the object back to the pose recorded in Start, so each re-enable restarts
 * from there.
 */
using UnityEngine;

public class IndependentTriggerMovement : MonoBehaviour
{
    //--------------------------------
    //  Public Properties
    //--------------------------------

    public Vector2 velocity;
    public float rotation;

    //--------------------------------
    //  Private Properties
    //--------------------------------

    private Vector3 _initialPosition;
    private Vector3 _initialRotation;

    //--------------------------------
    //  Loop methods
    //--------------------------------

    void Start()
    {
        _initialPosition = transform.localPosition;
        _initialRotation = transform.eulerAngles;
    }

    void Update()
    {
        // Rates are per second: velocity (4, 0) moves 4 units a second, about 0.067 units per
        // frame at 60 fps.
        transform.Translate(velocity.x * Time.deltaTime, velocity.y * Time.deltaTime, 0);
        transform.Rotate(0, 0, rotation * Time.deltaTime);

    }

    //--------------------------------
    //  Others
    //--------------------------------

    void OnDisable()
    {
        transform.localPosition = _initialPosition;
        transform.eulerAngles = _initialRotation;
    }
}
