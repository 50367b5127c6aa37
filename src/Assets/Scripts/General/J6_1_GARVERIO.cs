/*
 * Plays a frame animation on this object's SpriteRenderer from one of three sprite arrays. Update
 * steps one frame every FrameTime seconds, either looping nonstop or, with bContinueChange off,
 * playing one full pass after each idle gap of ChangeTime. ChangeToSadSpriteList and
 * ChangeToHappySpriteList swap the list at once, and ChangeSpriteListWaitingTime seconds later
 * Update restores the normal list. With bStopWhenPause and a Scene found, nothing advances on
 * level complete or game over, and paused time is tracked so the frame timer does not jump on
 * resume.
 */
using UnityEngine;

public class J6_1_GARVERIO : MonoBehaviour
{
	public float	FrameTime = 0.2f;
	public Sprite[]	NormalSpriteList;
	public Sprite[]	SadSpriteList;
	public Sprite[]	HappySpriteList;
	
	public bool	bContinueChange = true;
	public float ChangeTime = 1.0f;
	public bool bRandomChangeTime = true;
	
	public bool bStopWhenPause = true;
	
	public bool bStop;
	
	public float ChangeSpriteListWaitingTime = 2.0f;
	
	private Sprite[] CurSpriteList;
	
	private float BeginTime;
	private int CurIdx;
	
	private float WaitingTime;
	
	private Scene Scene;
	
	private bool bChanging;
	private float OriChangeTime;
	
	private bool bChangeSpritelist;
	private float ChangeSpriteListBeginTime;
	
	private bool bHappy;
	
	// Use this for initialization
	void Start ()
	{
		// Keeps the inspector value so each later random gap scales from it rather than from the
		// previous random pick.
		OriChangeTime = ChangeTime;
		if (bRandomChangeTime)
		{
			ChangeTime = Random.Range(OriChangeTime * 0.5f, OriChangeTime * 1.5f);  // percent is 50% ~ 150%
		}
		
		BeginTime = Time.time;
		
		Scene = GameObject.Find("Scene").GetComponent<Scene>();
		
		CurSpriteList = NormalSpriteList;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (CurSpriteList == null || CurSpriteList.Length == 0)
		{
			return;
		}
		
		if (Scene && bStopWhenPause)
		{
			if (Scene.bLevelComplete)
			{
				return;
			}
			
			if (Scene.bGameOver)
			{
				return;
			}
			
			if (Scene.bPause)
			{
				// Pause length builds up here and is added to BeginTime on resume; 3 s paused
				// moves BeginTime 3 s later, so the frame timer resumes where it stopped.
				WaitingTime += Time.deltaTime;
				return;
			}
			
			if (WaitingTime > 0.0f)
			{
				BeginTime += WaitingTime;
			}
			WaitingTime = 0.0f;
		}
		
		if (bContinueChange)
		{
			if (Time.time - BeginTime > FrameTime)
			{
				CurIdx = (CurIdx + 1) % CurSpriteList.Length;
				GetComponent<SpriteRenderer>().sprite = CurSpriteList[CurIdx];
				BeginTime = Time.time;
			}
		}
		else
		{
			if (!bChanging)
			{
				if (Time.time - BeginTime > ChangeTime)
				{
					bChanging = true;
					BeginTime = Time.time;
					// The burst steps before drawing, so with 4 sprites it shows 1, 2, 3, 0 and
					// ends when the index wraps to 0.
					CurIdx = 0;
				}
			}
			
			if (bChanging)
			{
				if (Time.time - BeginTime > FrameTime)
				{
					CurIdx = (CurIdx + 1) % CurSpriteList.Length;
					GetComponent<SpriteRenderer>().sprite = CurSpriteList[CurIdx];
					BeginTime = Time.time;
					
					if (CurIdx == 0)
					{
						bChanging = false;
						
						if (bRandomChangeTime)
						{
							ChangeTime = Random.Range(OriChangeTime * 0.75f, OriChangeTime * 1.5f);  // percent is 75% ~ 150%;
						}
					}
				}
			}
			
			
		}
		
		
		
		// Runs in both play modes; the revert also restarts the frame timer.
		if (bChangeSpritelist)
		{
			if (Time.time - ChangeSpriteListBeginTime > ChangeSpriteListWaitingTime)
			{
				CurSpriteList = NormalSpriteList;
				CurIdx = 0;
				GetComponent<SpriteRenderer>().sprite = CurSpriteList[CurIdx];
				BeginTime = Time.time;
				
				bChangeSpritelist = false;
				bHappy = false;
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Draws element 0 at once, so SadSpriteList must hold at least one sprite.
	/// </summary>
	public void ChangeToSadSpriteList()
	{
		CurSpriteList = SadSpriteList;
		CurIdx = 0;
		GetComponent<SpriteRenderer>().sprite = CurSpriteList[CurIdx];
		BeginTime = Time.time;
		
		bChangeSpritelist = true;
		ChangeSpriteListBeginTime = Time.time;
		
	}
	
	
	public void ChangeToHappySpriteList()
	{
		CurSpriteList = HappySpriteList;
		CurIdx = 0;
		GetComponent<SpriteRenderer>().sprite = CurSpriteList[CurIdx];
		BeginTime = Time.time;
		
		bChangeSpritelist = true;
		ChangeSpriteListBeginTime = Time.time;
		
		bHappy = true;
		
		Animation ani = GetComponent<Animation>();
		if (ani)	ani.Play();
	}
	
}
