/*
 * Spawns random coin-group prefabs at random points inside a rectangle, one every SpawnTime
 * seconds. Spawning stays stopped until StartGenCoinGroup is called and then lasts Period seconds,
 * where Period is the pending coin count for identity "S" and 0 otherwise.
 */
using UnityEngine;

public class CoinGroupGen : MonoBehaviour
{
    public GameObject[] CoinGroupObj;

    public float left;
    public float right;
    public float top;
    public float bottom;
    public float SpawnTime = 0.5f;
    private float BeginTime;
    private float OriBeginTime;

    /// <summary>
    /// With Period 4 and SpawnTime 0.5, roughly 8 groups appear, depending on frame timing.
    /// </summary>
    public float Period = 4f;    // number of Period / SpawnTime = Coins in total
    private int CurLayer = 1;

    // has been stop
    private bool bStop = true;

    // Use this for initialization
    void Start()
    {
        string identity = PlayerPrefs.GetString("identity", string.Empty);
        if (identity == "S")
        {
            Period = PlayerPrefs.GetInt("CurAddCoin", 0);
        }
        else
        {
            Period = 0;
        }

        BeginTime = Time.time;
        OriBeginTime = Time.time;

    }

    // Update is called once per frame
    void Update()
    {
        if (bStop)
        {
            return;
        }

        // Measured from StartGenCoinGroup, not from the last spawn.
        if (Time.time - OriBeginTime > Period)
        {
            // end
            return;
        }

        if (Time.time - BeginTime > SpawnTime)
        {
            BeginTime = Time.time;
            Spawn();
        }

    }

    public void StartGenCoinGroup()
    {
        BeginTime = Time.time;
        OriBeginTime = Time.time;
        bStop = false;
    }

    void Spawn()
    {
        // Random.Range with int bounds excludes the upper bound, so any index in the array can be
        // picked.
        GameObject obj = (GameObject)Instantiate(
            CoinGroupObj[Random.Range(0, CoinGroupObj.Length)]
        );

        obj.transform.position = new Vector3(Random.Range(left, right), Random.Range(top, bottom), 0);
        // Each new group gets a higher sorting order, so later groups draw over earlier ones.
        obj.GetComponent<SpriteRenderer>().sortingOrder = CurLayer++;
    }

}
