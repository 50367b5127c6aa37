using UnityEngine;

public class CoinMachine_House : MonoBehaviour
{

    public AudioClip SlotSound;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void PlaySlotSound()
    {
        this.GetComponent<AudioSource>().clip = SlotSound;
        this.GetComponent<AudioSource>().Play();
    }
    void GenCoin()
    {
        //start coin generator
        GameObject obj = GameObject.Find("CoinGenerator");
        obj.GetComponent<CoinGenerator>().StartGenCoin();

        //start coin add
        obj = GameObject.Find("CoinAdd");
        obj.GetComponent<CoinAdd>().StartAddCoin();

        //start coingroupgen
        obj = GameObject.Find("CoinGroup Gen");
        obj.GetComponent<CoinGroupGen>().StartGenCoinGroup();
    }
}
