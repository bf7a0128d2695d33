using UnityEngine;

public class TopDownCamera : MonoBehaviour
{
    public Transform target;
    public float moveSpeed;
    Vector3 targetPosition;
    public float distanceBehind;
    public float distanceAbove;
    Vector3 initialOffset;
    private void Awake()
    {
        // targetPosition is still zero here, so the offset is the negated camera start position
        // and the camera trails the target by its starting position.
        initialOffset = targetPosition - transform.position;
    }

    void FixedUpdate()
    {
        targetPosition = target.position - initialOffset;
        transform.position = Vector3.Lerp(transform.position, targetPosition, moveSpeed * Time.deltaTime);
    }
}
