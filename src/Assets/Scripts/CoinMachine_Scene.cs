using UnityEngine;

public class CoinMachine_Scene : Scene {

    // Use this for initialization
	public override void Start () {
	    base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		
        if( Input.GetKeyDown(KeyCode.Escape) )
        {
            Application.LoadLevel("LevelSelect");
        }
	}
}
