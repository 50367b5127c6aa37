/*
 * Shows the remaining fraction of a Timer as the horizontal scale of a child named "TimerLine".
 * Increase moves the timer's start time to shrink the elapsed time and plays this object's
 * animation.
 */
using UnityEngine;

public class BarTimer : Timer
{
    GameObject TimerLine;
    string s = "";
    
    // Use this for initialization
    void Start()
    {
        base.Start();
        TimerLine = ST_Util.FindDescendantObject(gameObject, "TimerLine");
    }

    public override void SetTime(int t)
    {
        // The casts avoid integer division. For example, t 30 and TimeCount 60 give a scale of
        // 0.5.
        float scale = ((float)t / (float)TimeCount);
        if (TimerLine != null)
        {
            TimerLine.transform.localScale = new Vector3(scale, 1f, 1f);
        }
    }

    public void Increase(int t)
    {
        // If less than t seconds have passed, elapsed time resets to zero. Otherwise it drops by
        // t: with StartTime 10, the time at 25 and t 5, StartTime becomes 15.
        if (Time.time - StartTime < t)
        {
            StartTime = (int)Time.time;
        }
        else
        {
            StartTime += t;
        }
        GetComponent<Animation>().Play();
    }
}
