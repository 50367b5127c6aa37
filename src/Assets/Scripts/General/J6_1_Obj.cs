/*
 * Quiz object: a click, ignored while the scene is over, paused or complete, plays a sound and
 * reports a right or wrong pick to J6_1_Scene.
 */
using UnityEngine;

public class J6_1_Obj : MonoBehaviour
{
	public string text;	
	public bool bRightQuiz = true;
	
	// Use this for initialization
	void Start ()
	{
		Scene = GameObject.Find("Scene").GetComponent<J6_1_Scene>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	J6_1_Scene Scene;
	
	void OnMouseDown()
	{
		if (Scene.bGameOver)                return;
		if (Scene.bPause)                   return;
		if (Scene.bLevelComplete)           return;
		
		Scene.PlayDongSound(1f);
		
		if (bRightQuiz)
		{
			transform.GetChild(0).GetComponent<Animation>().Play();
			Scene.FlashQuizText(gameObject);
			Scene.GuessRight();
		}
		else
		{
			Vector3 pos = transform.position;
			pos.y += 1;
			// A wrong pick calls DecreaseTime with 5, at a point one unit above the object.
			Scene.DecreaseTime(5, pos);
			
			print("Wrong text: " + text);
			
            Scene.GuessWrong();
		}
	}
}
