/*
 * Shows a clamped coin count in a UI Text, either as "cur/max" or as the count alone. It swaps the
 * text for a Tick image when a decrease reaches zero or an increase reaches MaxCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinNum : MonoBehaviour {

    public int MaxCount;
    public int CurCount;

    public bool bShowMaxCount;
    public GameObject Tick;

	// Use this for initialization
	void Start () {
        SetNum(CurCount);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The value is clamped to 0..MaxCount before storing and display. For example, with MaxCount
    /// 5, -2 shows 0 and 9 shows 5.
    /// </summary>
    public void SetNum( int Num )
    {
        if( Num < 0 )
        {
            Num = 0;
        }
        if( Num > MaxCount )
        {
            Num = MaxCount;
        }
        CurCount = Num;
        if (bShowMaxCount)
        {
            GetComponent<Text>().text = CurCount.ToString() + "/" + MaxCount.ToString();
        }
        else
        {
            GetComponent<Text>().text = CurCount.ToString();
        }
    }

    public void Decrease(int Num, bool bCheckComplete = true)
    {
        CurCount = CurCount - Num;
        SetNum(CurCount);
        // The check sees the clamped value. So with a count of 4, Decrease(6) still reaches 0 and
        // completes. The text is hidden here only when a Tick is assigned.
        if( bCheckComplete && (CurCount == 0) )
        {
            if (Tick != null)
            {
                GetComponent<Text>().enabled = false;
                if (!Tick.GetComponent<Image>().enabled)
                {
                    Tick.GetComponent<Image>().enabled = true;
                }
            }
        }
    }

    public void Increase(int Num)
    {
        CurCount += Num;
        SetNum(CurCount);
        // Reaching MaxCount hides the text even when no Tick is assigned.
        if (CurCount == MaxCount)
        {
            GetComponent<Text>().enabled = false;
            if( Tick != null )
            {
                if (!Tick.GetComponent<Image>().enabled)
                {
                    Tick.GetComponent<Image>().enabled = true;
                }
            }
        }
    }
}
