/*
 * Builds a quadratic Bezier arc from startPos to targetPos, with its control point raised above
 * the midpoint between this object and the target. It can also show the arc with marker spheres.
 * Start resolves the endpoints, preferring Transforms over stored vectors, builds the curve and
 * may create markers. Update follows the target Transform and rebuilds the curve when the target
 * has moved. It repositions markers only while ShowPreview has enabled them, and HidePreview parks
 * them.
 */
using UnityEngine;

public class SplineMove : MonoBehaviour {

    public Transform start;
    public Transform target;
    public Vector3 startPos;
    public Vector3 targetPos;
    
    private Vector3 targetLastPosition;
    private Vector3 center;

    public Bezier3 curve;
    public int SpheresCount;
    private bool isPreviewEnabled;
    
    public GameObject spherePrefab;
    public bool displayPreview;
    private GameObject[] spheres;

    void Start () {

        // From level index 5 onward, the marker count is forced to 40.
        if(Application.loadedLevel >= 5)
        {
            SpheresCount = 40;
        }

        if (start != null)
        {
            startPos = start.position;
        }
        else if (startPos == Vector3.zero)
        {
            startPos = transform.position;
        }

        if (target != null)
        {
            targetPos = target.position;
        }

        changeBezier();

        // Markers created here stay parked until ShowPreview enables them, because
        // isPreviewEnabled stays false.
        if(displayPreview == false)
        {
            isPreviewEnabled = false;
        }else
        {
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                // Markers are parked at a far-away point rather than deactivated.
                spheres[i] = Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity) as GameObject;
            }
        }
        if (target != null)
        {
            targetLastPosition = target.position;
        }
        else
        {
            targetLastPosition = targetPos;
        }
    }

    

    void Update () {

        if(target != null)
        {
            targetPos = target.position;
        }

        if(start != null)
        {
            if(start.position != startPos)
            {
                startPos = start.position;
            }
        }

        // Only target movement rebuilds the curve. targetLastPosition is refreshed only while the
        // preview is enabled, so without it the curve is rebuilt every frame once the target has
        // moved.
        if (targetPos != targetLastPosition)
        {
            changeBezier();
        }
           
        if (isPreviewEnabled == true)
        {
            if (targetPos != targetLastPosition)
            {
                for (int i = 0; i < spheres.Length; i++)
                {
                    // The parameter is i/count. With 40 markers t runs from 0 to 0.975.
                    spheres[i].transform.position = curve.GetPoint((float)i / spheres.Length);
                }
            }

            if(target != null)
            {
                targetLastPosition = target.position;
            }
            else
            {
                targetLastPosition = targetPos;
            }
        }
    }

    void changeBezier()
    {
        Vector3 toTarget = targetPos - transform.position;
        // The midpoint is taken from this object's position, not startPos. With this object at the
        // origin and the target at (0,0,10), it is (0,0,5), and center becomes (0,5,5).
        Vector3 midpoint = Vector3.MoveTowards(transform.position, targetPos, toTarget.magnitude/2);
        center = midpoint + Vector3.up * toTarget.magnitude/2;
        curve = new Bezier3(startPos, center, targetPos);
    }

    public void ShowPreview()
    {
        // Markers are created here if Start did not create them.
        if(spheres == null)
        {
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = Instantiate(spherePrefab,new Vector3(-9999,-9999, -9999), Quaternion.identity) as GameObject;
            }
        }

        // Markers go onto the current curve at once; Update moves them as the target moves.
        for (int i = 0; i < spheres.Length; i++)
        {
            spheres[i].transform.position = curve.GetPoint((float)i / spheres.Length);
        }

            isPreviewEnabled = true;
    }
    public void HidePreview()
    {
        isPreviewEnabled = false;

        // Markers are parked rather than destroyed, so the next ShowPreview reuses them.
        for (int i = 0; i < spheres.Length; i++)
        {
            spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
        }
    }
}
