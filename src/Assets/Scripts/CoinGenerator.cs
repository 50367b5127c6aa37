/*
 * Drops coin prefabs at this object's position every SpawnTime seconds for Period seconds and
 * plays a coin sound with each one. Nothing spawns until StartGenCoin() clears the stop flag and
 * restarts both clocks. When the period runs out, the next-level button is shown once.
 */
using UnityEngine;

public class CoinGenerator : MonoBehaviour
{

    private float BeginTime;
    public float SpawnTime = 4f;

    private float OriBeginTime;
    public float Period = 4f;    // number of Period / SpawnTime = Coins in total

    public GameObject CoinObj;
    public float x_force = 1f;
    public float y_force = 10f;

    public AudioClip CoinSound;
    private AudioSource[] audios;
    private int CurAudioSourceIdx = 0;
    private CoinMachine_Scene Scene;

    // has been stop
    private bool bStop = true;
    private bool bShowBtnNextLevel;
    // Use this for initialization
    void Start()
    {
        audios = GetComponents<AudioSource>();

        Scene = GameObject.Find("Scene").GetComponent<CoinMachine_Scene>();

        // Period comes from the saved "CurAddCoin" count only when the saved identity is "S". Any
        // other identity gets zero, so the button appears on the first frame after starting.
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
        if ( bStop )
        {
            return;
        }

        // Checked before spawning, so spawning stops at the cutoff. With Period 12 and SpawnTime
        // 4, spawns come just after 4 and 8 seconds. A third spawn would need a time past 12, so
        // the cutoff takes over and exactly two coins fall.
        if (Time.time - OriBeginTime > Period )
        {
            if (!bShowBtnNextLevel)
            {
                // Set before showing so the animation and collider are triggered only once, not on
                // every later frame.
                bShowBtnNextLevel = true;
                //show btn_nextlevel
                GameObject.Find("Btn_NextLevel").GetComponent<Animation>().Play();
                GameObject.Find("Btn_NextLevel").GetComponent<Collider2D>().enabled = true;
            }
            return;
        }

        if (Time.time - BeginTime > SpawnTime)
        {
            BeginTime = Time.time;
            Spawn();
        }
    }

    public void StartGenCoin()
    {
        BeginTime = Time.time;
        OriBeginTime = Time.time;
        bStop = false;
    }

    void Spawn()
    {
        GameObject obj = (GameObject)Instantiate(CoinObj);
        Vector3 pos = transform.position;
        // Random.Range with ints excludes the upper bound, so this is a coin toss between 0 and 1
        // that nudges the coin 0.1 left or right.
        if (Random.Range(0, 2) == 1)
        {
            pos.x = pos.x + 0.1f;
        }
        else
        {
            pos.x = pos.x - 0.1f;
        }

        obj.transform.position = pos;
        obj.GetComponent<Rigidbody2D>().isKinematic = false;
        // CoinObj makes the body kinematic after this random 1 to 1.5 seconds, which freezes the
        // coin where it has fallen.
        obj.GetComponent<CoinObj>().LifeTime = Random.Range(1f, 1.5f);

        PlayCoinSound();
    }


    /// <summary>
    /// Cycles through every AudioSource on this object so a new coin sound need not restart one
    /// that is still playing.
    /// </summary>
    public void PlayCoinSound()
    {
        audios[CurAudioSourceIdx].volume = 1f;
        audios[CurAudioSourceIdx].clip = CoinSound;
        PlaySound();
    }

    void PlaySound()
    {
        if (!Scene.bPlaySound)
        {
            return;
        }
        audios[CurAudioSourceIdx].Play();
        // The index advances only when a sound actually plays, because of the early return above
        // when scene sound is off.
        CurAudioSourceIdx = (CurAudioSourceIdx + 1) % audios.Length;
    }
}
