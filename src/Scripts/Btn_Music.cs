/*
 * Keeps the music button's icon and the persistent "BK_Music" object's playback in line with the
 * saved "PlayMusic" preference, where 1 means on and is the default. Clicks toggle playback and
 * save the new choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Music : MonoBehaviour
{

    public Sprite SpritePlay;
    public Sprite SpriteStop;

    GameObject BK_Music;

    // Use this for initialization
    void Start()
    {
        FindBKMusicObj();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FindBKMusicObj()
    {
        BK_Music = GameObject.Find("BK_Music");
        if (BK_Music)
        {
            // On start, the preference decides the state. When it is on, the music starts only if
            // not already playing, so a track that carried over from an earlier scene is not
            // restarted.
            bool bPlay = (PlayerPrefs.GetInt("PlayMusic", 1) == 1) ? true : false;
            if (bPlay)
            {
                this.GetComponent<Image>().sprite = SpritePlay;
                if (!BK_Music.GetComponent<AudioSource>().isPlaying)
                {
                    BK_Music.GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                this.GetComponent<Image>().sprite = SpriteStop;
                BK_Music.GetComponent<AudioSource>().Stop();

            }
        }
    }

    public void OnMouseDown()
    {
        // A lookup here covers a click that arrives before the music object was found in Start.
        if (BK_Music == null)
        {
            FindBKMusicObj();
        }
        // The toggle goes by the actual playback state, not the saved value: playing music is
        // paused and the preference is stored as 0; otherwise music plays and the preference is
        // stored as 1.
        if (BK_Music.GetComponent<AudioSource>().isPlaying)
        {
            this.GetComponent<Image>().sprite = SpriteStop;
            BK_Music.GetComponent<AudioSource>().Pause();
            PlayerPrefs.SetInt("PlayMusic", 0);
        }
        else
        {
            this.GetComponent<Image>().sprite = SpritePlay;
            if (!BK_Music.GetComponent<AudioSource>().isPlaying)
            {
                BK_Music.GetComponent<AudioSource>().Play();
            }
            PlayerPrefs.SetInt("PlayMusic", 1);
        }
    }
}
