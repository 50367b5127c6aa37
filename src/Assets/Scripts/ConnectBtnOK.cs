/*
 * Handles the OK button of the server error message: pressing swaps in the down sprite. Releasing
 * hides the "Server Error" object and this button, disables the button's collider, and unpauses
 * the scene.
 */
using UnityEngine;

public class ConnectBtnOK : MonoBehaviour {

	public Sprite BtnUp;
	public Sprite BtnDown;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseUp()
    {
		GetComponent<SpriteRenderer>().sprite = BtnUp;

        GameObject.Find("Server Error").GetComponent<Renderer>().enabled = false;

        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;

        GameObject.Find("Scene").GetComponent<Scene>().bPause = false;
    }

    void OnMouseDown()
    {
		GetComponent<SpriteRenderer>().sprite = BtnDown;
	}
}
