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
        // The camera keeps the offset from the target that it starts with.
        initialOffset = target.position - transform.position;
    }

    void FixedUpdate()
    {
        targetPosition = target.position - initialOffset;
        transform.position = Vector3.Lerp(transform.position, targetPosition, moveSpeed * Time.deltaTime);
    }
}
