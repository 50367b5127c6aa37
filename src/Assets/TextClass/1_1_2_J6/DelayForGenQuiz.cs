using UnityEngine;

public class DelayForGenQuiz : MonoBehaviour {

    J6_2_Scene Scene;

    // Use this for initialization
    void Start () {
        Scene = GameObject.Find ("Scene").GetComponent<J6_2_Scene> ();
    }
	
    // Update is called once per frame
    void Update () {
	
    }

    void GenNextQuiz()
    {
        Scene.GenNextQuiz ();
    }
}
