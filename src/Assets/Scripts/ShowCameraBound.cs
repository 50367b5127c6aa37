/*
 * Sets the main camera's aspect to the screen's width over height, and in the editor outlines two
 * frame sizes around this object.
 */
using UnityEngine;

public class ShowCameraBound : MonoBehaviour {

	public bool bShow = true;

	// Use this for initialization
	void Start () {
		Camera.main.aspect = (float)Screen.width / (float)Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDrawGizmos()
	{
		if (bShow)
		{
			float fHei = Camera.main.orthographicSize * 2f;
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireCube(transform.position, new Vector3(fHei * Camera.main.aspect, fHei, 0f));
			Gizmos.color = Color.red;
			// The red box has a fixed 1.333 width-to-height ratio, so orthographicSize 5 gives
			// about 13.3 by 10.
			Gizmos.DrawWireCube(transform.position, new Vector3(fHei * 1.333f, fHei, 0f));
		}
	}
}
