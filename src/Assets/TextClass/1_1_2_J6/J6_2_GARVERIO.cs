/*
 * Animates a sprite from one of four sprite arrays, either looping frames continuously or playing
 * one full cycle after a wait that can be randomized. When the shared Scene reports a pause, frame
 * timing is frozen: paused time is collected and added to BeginTime once play resumes. Level
 * complete or game over stops the animation entirely. The ChangeTo methods switch to the sad,
 * happy or finger frames, and Update returns to the normal frames after
 * ChangeSpriteListWaitingTime.
 */
using UnityEngine;

public class J6_2_GARVERIO : MonoBehaviour {

    public Sprite[] NormalSpriteList;
    public Sprite[] SadSpriteList;
    public Sprite[] HappySpriteList;
    public Sprite[] FingerSpriteList;
    
    public float FrameTime = 0.2f;
    public bool bContinueChange = true;
    public float ChangeTime = 1f;
    public bool bRandomChangeTime = true;
    public bool bStopWhenPause = true;
    public bool bStop = false;
    public float ChangeSpriteListWaitingTime = 2f;
    
    Sprite[] CurSpriteList;
    float BeginTime;

    int CurIdx;
    /// <summary>
    /// Seconds spent paused so far, used to shift BeginTime on resume so the pause does not count
    /// as frame time.
    /// </summary>
    float WaitingTime = 0;

    Scene Scene;

    bool bChanging = false;
    float OriChangeTime;

    bool bChangeSpritelist = false;
    float ChangeSpriteListBeginTime;
    bool bHappy;

    // Use this for initialization
    void Start () {
        OriChangeTime = ChangeTime;
        if (bRandomChangeTime) {
            // For example, a ChangeTime of 1 gives a first wait between 0.5 and 1.5 seconds.
            ChangeTime = Random.Range(OriChangeTime*0.5f, OriChangeTime*1.5f);
        }
        BeginTime = Time.time;
        Scene = GameObject.Find ("Scene").GetComponent<Scene> ();
        CurSpriteList = NormalSpriteList;
    }
    
    // Update is called once per frame
    void Update () {
        if (CurSpriteList == null || CurSpriteList.Length == 0) {
            return;
        }

        if (Scene && bStopWhenPause) {
            if(Scene.bLevelComplete) {
                return ;
            }
            
            if(Scene.bGameOver) {
                return ;
            }
            
            if(Scene.bPause) {
                WaitingTime += Time.deltaTime;
                return ;
            }
            
            if(WaitingTime > 0) {
                // For example, if a frame began at 10s and the pause lasted 3s, BeginTime becomes
                // 13, so at 13.1s only 0.1s counts as elapsed.
                BeginTime += WaitingTime;
            }
            WaitingTime = 0f;
        }

        if (bContinueChange) {
            if (Time.time - BeginTime > FrameTime) {
                CurIdx = (CurIdx + 1) % CurSpriteList.Length;
                GetComponent<SpriteRenderer> ().sprite = CurSpriteList [CurIdx];
                BeginTime = Time.time;
            }
        }else{
            // In one-shot mode, once the idle wait passes, a cycle starts from frame 0, and the
            // first frame shown is index 1.
            if (!bChanging && Time.time - BeginTime > ChangeTime) {
                bChanging = true;
                BeginTime = Time.time;
                CurIdx = 0;
            }
            
            if (bChanging && Time.time - BeginTime > FrameTime) {
                CurIdx = (CurIdx + 1) % CurSpriteList.Length;
                GetComponent<SpriteRenderer> ().sprite = CurSpriteList [CurIdx];
                BeginTime = Time.time;
                // Wrapping back to 0 ends the cycle; with 4 frames the shown sequence is 1, 2, 3,
                // 0.
                if (CurIdx == 0) {
                    bChanging = false;
                    if (bRandomChangeTime) {
                        ChangeTime = Random.Range(OriChangeTime*0.75f, OriChangeTime*1.5f);
                    }
                }
            }
        }

        // Any swapped list reverts to the normal frames, starting at frame 0, once
        // ChangeSpriteListWaitingTime has passed since the swap.
        if (bChangeSpritelist && Time.time - ChangeSpriteListBeginTime > ChangeSpriteListWaitingTime) {
            CurSpriteList = NormalSpriteList;

            CurIdx = 0;
            GetComponent<SpriteRenderer> ().sprite = CurSpriteList [CurIdx];
            BeginTime = Time.time;
            bChangeSpritelist = false;
            bHappy = false;
        }
    }

    public void ChangeToSadSpriteList()
    {
        // The target array must be non-empty, because frame 0 is shown at once; restarting the
        // timers also restarts the revert countdown.
        CurSpriteList = SadSpriteList;
        
        CurIdx = 0;
        GetComponent<SpriteRenderer> ().sprite = CurSpriteList [CurIdx];
        BeginTime = Time.time;
        bChangeSpritelist = true;
        ChangeSpriteListBeginTime = Time.time;
    }

    public void ChangeToHappySpriteList()
    {
        CurSpriteList = HappySpriteList;
        
        CurIdx = 0;
        GetComponent<SpriteRenderer> ().sprite = CurSpriteList [CurIdx];
        BeginTime = Time.time;
        bChangeSpritelist = true;
        ChangeSpriteListBeginTime = Time.time;
        bHappy = true;
    }

    public void ChangeToFingerSpriteList()
    {
        CurSpriteList = FingerSpriteList;
        
        CurIdx = 0;
        GetComponent<SpriteRenderer> ().sprite = CurSpriteList [CurIdx];
        BeginTime = Time.time;
        bChangeSpritelist = true;
        ChangeSpriteListBeginTime = Time.time;
    }
}
