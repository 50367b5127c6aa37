/*
 * Makes a clickable object that passes its text and position to the scene's current string and
 * plays a sound, but only if the game is not over, paused or complete.
 */
using UnityEngine;

public class J6_2_Obj : MonoBehaviour {

    public string text;
    
    J6_2_Scene Scene;

    // Use this for initialization
    void Start () {
        Scene = GameObject.Find ("Scene").GetComponent<J6_2_Scene> ();
    }
    
    // Update is called once per frame
    void Update () {
	
    }

    void OnMouseDown()
    {
        if (Scene.bGameOver) {
            return;
        }

        if (Scene.bPause) {
            return;
        }

        if (Scene.bLevelComplete) {
            return;
        }

        Scene.AddToCurString (text, transform.position);
        
        Scene.PlayDongSound (1f);
    }
}
