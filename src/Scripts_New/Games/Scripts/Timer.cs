/*
 * Counts down TimeCount whole seconds from Start and writes mm:ss into this object's Text. Scene's
 * pause flag moves StartTime forward by whole paused seconds. At zero, it plays GameOver and calls
 * SetGameOver on every frame until the scene flags stop Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{
	protected int StartTime;
	protected float WaitingTime;
	protected Scene Scene;
	
	public int TimeCount = 90;

	// Use this for initialization
	protected void Start () 
	{
		StartTime = (int)Time.time;
		Scene = GameObject.Find("Scene").GetComponent<Scene>();
	}
	
	// Update is called once per frame
	protected void Update () 
	{
		if (Scene.bGameOver)
		{
			return;
		}
		if (Scene.bLevelComplete)
		{
			return;
		}

		// pause
		if (Scene.bPause)
		{
			WaitingTime += Time.deltaTime;
			return;
		}
		else
		{
			if (WaitingTime > 0f)
			{
				StartTime += (int)WaitingTime;
			}
			// Keeps the fraction: a pause of 2.7 s adds 2 and carries 0.7.
			WaitingTime -= (int)WaitingTime;
		}

		int elapsed = (int)Time.time - StartTime;
		int t = TimeCount - elapsed;

		if (t <= 0)
		{
			t = 0;
		}
		
		if (t == 0)
		{	
			GameObject obj = GameObject.Find("GameOver");
			if (obj)
				obj.GetComponent<Animation>().Play();
			Scene.SetGameOver();
		}
		SetTime(t);
	}

	public virtual void SetTime(int t)
	{
		int m = t / 60;
		int s = t % 60;

		GetComponent<Text>().text = m.ToString("00") + ":" +s.ToString("00");
	}

	public void Decrease(int t)
	{
		// Moving StartTime back cuts the remaining time by t; for example, 125 then shows 02:05.
		StartTime -= t;
	}

	public void Reset()
	{
		StartTime = (int)Time.time;
	}

}
