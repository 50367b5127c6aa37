/*
 * Animates the SpriteRenderer through SpriteList in one of two modes. In continuous mode it loops
 * every FrameTime. Otherwise it waits ChangeTime, plays the list through once, and waits again.
 * The clock can hold still while the scene is paused, over or complete.
 */
using UnityEngine;

public class ChangeSprite : MonoBehaviour {

    public Sprite[] SpriteList;

    private float BeginTime;
    public float FrameTime = 0.2f;

    private int CurIdx = 0;
    public bool bContinueChange = true;
    public float ChangeTime = 1f;
    public bool bRandomChangeTime = true;
    private bool bChanging = false;
    private float OriChangeTime;

    public bool bStopWhenPause = true;
    private float WaitingTime = 0;
    private Scene Scene;


    // Use this for initialization
	void Start () {
        OriChangeTime = ChangeTime;
        BeginTime = Time.time;

        GameObject gameObj = GameObject.Find("Scene");
        if( gameObj)
        {
            Scene = gameObj.GetComponent<Scene>();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Pause handling applies only when a "Scene" object was found and bStopWhenPause is set.
        if (Scene && bStopWhenPause)
        {
            // A completed level or game over freezes the animation without counting time, so it
            // never resumes from those states.
            if (Scene.bLevelComplete)
            {
                return;
            }
            if (Scene.bGameOver)
            {
                return;
            }
            if ( Scene.bPause)
            {
                WaitingTime +=Time.deltaTime;
                return;
            }
            else
            {
                if (WaitingTime > 0)
                {
                    // Pushing BeginTime forward by the paused time keeps the pause from counting
                    // toward the next frame or wait.
                    BeginTime += WaitingTime;
                }
            }
            WaitingTime = 0;
         }

        if( bContinueChange )
        {
            if (Time.time - BeginTime > FrameTime)
            {
                CurIdx = (CurIdx + 1) % SpriteList.Length;
                GetComponent<SpriteRenderer>().sprite = SpriteList[CurIdx];
                BeginTime = Time.time;
            }

        }
        else
        {
            // The wait is timed from the last frame change. Resetting CurIdx to 0 means the first
            // burst frame shows sprite 1.
            if (!bChanging && Time.time - BeginTime > ChangeTime)
            {
                bChanging = true;
                BeginTime = Time.time;
                CurIdx = 0;
            }

            if (bChanging && Time.time - BeginTime > FrameTime)
            {
                CurIdx = (CurIdx + 1) % SpriteList.Length;
                GetComponent<SpriteRenderer>().sprite = SpriteList[CurIdx];
                BeginTime = Time.time;
                // Wrapping to 0 ends the burst with sprite 0 showing.
                if (CurIdx == 0)
                {
                    bChanging = false;
                    if (bRandomChangeTime)
                    {
                        // The next wait is drawn between 0.75 and 1.5 times the original value.
                        // For example, an original of 2 gives 1.5 to 3 seconds.
                        ChangeTime = Random.Range(OriChangeTime * 0.75f, OriChangeTime * 1.5f);
                    }
                }
            }
        }
    }
}
