/*
 * Base timer for subclasses: it calls the overridable Spawn once every CurSpawnTime seconds and
 * does nothing after the level is complete or the game is over.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	
	protected float CurSpawnTime;
	protected float BeginTime;
	protected float OriBeginTime;
	protected int TimeStage;
	protected float WaitingTime;

	public float SpawnTime = 4f;

	protected Scene Scene;

	// Use this for initialization
	public virtual void Start () 
	{
		Scene = GameObject.Find("Scene").GetComponent<Scene>();
		BeginTime = Time.time;
		OriBeginTime = Time.time;
		CurSpawnTime = SpawnTime;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (Scene.bLevelComplete)
		{
			return;
		}
		if (Scene.bGameOver)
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
			// Paused time moves BeginTime forward so the pause doesn't count; paused 2 s at 1 s
			// into a 4 s interval, the next spawn still waits 3 more seconds.
			if (WaitingTime > 0f)
			{
				BeginTime += WaitingTime;
			}
			WaitingTime = 0f;
		}

		if (Time.time - BeginTime > CurSpawnTime)
		{
			BeginTime = Time.time;
			Spawn();
		}
	}

	public virtual void Spawn()
	{
	}

}
