using UnityEngine;

public class DelayObjForLevelComplete : MonoBehaviour {

    Scene Scene;

    // Use this for initialization
    void Start () {
        Scene = GameObject.Find ("Scene").GetComponent<Scene> ();
    }

    // Update is called once per frame
    void Update () {
	
    }

    void LevelComplete()
    {
        Scene.SetLevelComplete ();
    }
}
