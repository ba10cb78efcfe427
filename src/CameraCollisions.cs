/*
 * Keeps a camera from sinking into geometry between it and its target. Start pulls the camera back
 * along its own forward axis and records that local position as its rest pose. Each Update casts
 * three rays from the target: one toward the camera and two toward points beside it. Each ray that
 * hits nudges the camera along its local forward, left or right axis in proportion to how far it
 * sits past the obstacle. Each ray that is clear eases the camera back toward the rest pose.
 */
using UnityEngine;

public class CameraCollisions : MonoBehaviour {

    public Transform target;
    public float distance;
    private float distanceOffset;
    private Vector3 StartLocalPosition;
    public float Step = 0.2f;
    /// <summary>
    /// Scales distance into actual movement; pull-in steps use twice this factor.
    /// </summary>
    private float ZoomK = 0.05f;
    // Use this for initialization
    void Start()
    {
        // Translate works in local space by default. With distance 20 and ZoomK 0.05, the camera
        // moves 1 unit back along its own forward axis.
        transform.Translate(Vector3.forward * -distance*ZoomK);
        StartLocalPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 rayDirection = transform.position - target.position;
        float cameraDistance = rayDirection.magnitude;

        RaycastHit hit;
        // The ray reaches distance+2, so a hit slightly beyond the camera also counts. That hit
        // gives an offset clamped to 0, which moves nothing but also skips the easing back to
        // rest.
        if (Physics.Raycast(target.position, rayDirection, out hit, distance + 2))
        {
            // This is how far the camera sits past the hit point, plus a 0.3 margin. A camera 10
            // units out with a hit at 7 gives 3.3, clamped to the range 0 to distance.
            distanceOffset = cameraDistance - hit.distance + 0.3f;
            distanceOffset = Mathf.Clamp(distanceOffset, 0, distance);
            // The move is offset*ZoomK*2, e.g. 3.3*0.1 = 0.33 units this frame, so a blocked
            // camera creeps in over several frames rather than snapping.
            transform.Translate(Vector3.forward * distanceOffset * ZoomK * 2f);
        }
        else
        {
            distanceOffset = 0;
            if (transform.localPosition != StartLocalPosition)
            {
                // Step is a fixed fraction per call. At 0.2, each call closes 20% of the remaining
                // gap, so the return speed follows the frame rate.
                transform.localPosition = Vector3.Lerp(transform.localPosition, StartLocalPosition, Step);
            }
        }

        // The side checks aim from target at points one unit left and right of the camera, and reuse
        // cameraDistance from the rear ray. Each clear check also lerps toward the rest position, so
        // up to three lerps run per frame.
        rayDirection = transform.position + Vector3.left - target.position;
        if (Physics.Raycast(target.position, rayDirection, out hit, distance + 2))
        {
            distanceOffset = cameraDistance - hit.distance + 0.3f;
            distanceOffset = Mathf.Clamp(distanceOffset, 0, distance);
            transform.Translate(Vector3.left * distanceOffset * ZoomK * 2f);
        }
        else
        {
            distanceOffset = 0;
            if (transform.localPosition != StartLocalPosition)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, StartLocalPosition, Step);
            }
        }

        rayDirection = transform.position + Vector3.right - target.position;
        if (Physics.Raycast(target.position, rayDirection, out hit, distance + 2))
        {
            distanceOffset = cameraDistance - hit.distance + 0.3f;
            distanceOffset = Mathf.Clamp(distanceOffset, 0, distance);
            transform.Translate(Vector3.right * distanceOffset * ZoomK * 2f);
        }
        else
        {
            distanceOffset = 0;
            if (transform.localPosition != StartLocalPosition)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, StartLocalPosition, Step);
            }
        }
    }
}
