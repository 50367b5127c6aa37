using UnityEngine;

public class Btn_Start : MonoBehaviour {

	private Scene Scene;
	
	// Use this for initialization
	void Start () {
		Scene = GameObject.Find("Scene").GetComponent<Scene>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnMouseUp()
	{
	}

	public void OnMouseDown()
	{
		Scene.StartGame();
	}
}
