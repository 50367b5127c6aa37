using UnityEngine;

public class Word : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// 自我了結功能 - 關閉所屬選項的碰撞
	void Killself () {
		transform.parent.GetComponent<Collider2D>().enabled = false;
		Destroy ( gameObject );
	} // Killself
}
