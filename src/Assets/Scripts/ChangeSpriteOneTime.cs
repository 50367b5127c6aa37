/*
 * Plays the sprite list through once on the attached SpriteRenderer, one step every FrameTime
 * seconds, and stops when the index wraps back to 0; Play() arms it, and can show the next sprite
 * at once.
 */
using UnityEngine;

public class ChangeSpriteOneTime : MonoBehaviour
{
    public Sprite[] SpriteList;

    private float BeginTime;
    public float FrameTime = 0.2f;

    private int CurIdx = 0;
    public bool bPlay = false;


    // Use this for initialization
    public virtual void Start()
    {
        BeginTime = Time.time;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if( bPlay )
        {
            if (Time.time - BeginTime > FrameTime)
            {
                // With three sprites starting at index 0, successive steps show 1, 2, then 0, and
                // landing on 0 ends the run.
                CurIdx = (CurIdx + 1) % SpriteList.Length;
                GetComponent<SpriteRenderer>().sprite = SpriteList[CurIdx];
                BeginTime = Time.time;
                if (CurIdx == 0)
                {
                    bPlay = false;
                }
            }
        }
    }

    public void Play( bool bChangeFirst = false )
    {
        if( bChangeFirst )
        {
            // Advancing here means the first timed step in Update shows the sprite after this one.
            CurIdx = (CurIdx + 1) % SpriteList.Length;
            GetComponent<SpriteRenderer>().sprite = SpriteList[CurIdx];

        }
        BeginTime = Time.time;
        bPlay = true;
    }

}
