using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {
	
	public GameObject Button;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LoadCoinMachine()
	{
		Application.LoadLevel("CoinMachine");
	}
}
