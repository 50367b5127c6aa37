/*
 * Shifts this object horizontally once at start by the gap between 16 world units and the camera's
 * half-width. This moves it left by default, or right when bRight is false.
 */
using UnityEngine;

public class AdjScreenOffset : MonoBehaviour {

    public float InnerOffset;
    public bool bRight = true;

    // Use this for initialization
	void Start () {
        // Half-width is orthographicSize times aspect. For example, size 5 and aspect 1.6 give 8,
        // so the gap is 8.
        float CameraRightBound = 16f - Camera.main.orthographicSize * Camera.main.aspect;
        
        // InnerOffset is added only when the gap is more than 0.1, so it does not apply when the
        // half-width is already about 16.
        if( Mathf.Abs(CameraRightBound) > 0.1f)
        {
            CameraRightBound += InnerOffset;
        }
        if (!bRight)
        {
            CameraRightBound = -CameraRightBound;
        }
        

	    Vector3 pos = transform.position;
        pos.x -= CameraRightBound;
        transform.position = pos;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
