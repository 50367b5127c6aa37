/*
 * Fetches the account's coin total from the server when the scene starts, then, once the add is
 * triggered, plays the add animation and optionally saves the pending coins. GetCoinData runs
 * first from Start and sets bConnectServerSuccess only when the server answers with code 10200.
 * StartAddCoin does nothing until that flag is set. The pending count comes from the "CurAddCoin"
 * preference for identity "S" and is 0 otherwise. PlaySound moves one coin at a time from this
 * counter's label to the CoinTotal label. Any server failure shows the error sprite, the OK button
 * and the next-level button.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;
using UnityEngine.UI;

public class CoinAdd : MonoBehaviour {

    /// <summary>
    /// Set by StartAddCoin; Update does nothing until it is true.
    /// </summary>
    private bool bStartAddCoin;

    private float BeginTime;
    /// <summary>
    /// Overwritten in Start with the pending coin count, so the animation runs one second per coin.
    /// </summary>
    private float Period = 4f;

    /// <summary>
    /// Pending coins still to be shown; shown in child 0's Text and decremented by PlaySound.
    /// </summary>
    private int CurAddCoin = 4;

    private GameObject ServerError;
    private GameObject BtnOK;

    /// <summary>
    /// Public gate checked by StartAddCoin; only the success branch of GetCoinData sets it.
    /// </summary>
    public bool bConnectServerSuccess;

    private GameObject ConnectingMsg;

    // Use this for initialization
    void Start () {

        string identity = PlayerPrefs.GetString("identity", string.Empty);
        if (identity == "S")
        {
            CurAddCoin = PlayerPrefs.GetInt("CurAddCoin", 0);
        }
        else
        {
            CurAddCoin = 0;
        }
        // Uses the coin count as seconds; for example, 3 pending coins keep the animation
        // replaying for 3 seconds after StartAddCoin.
        Period = CurAddCoin;

        transform.GetChild(0).GetComponent<Text>().text = CurAddCoin.ToString();

        ServerError = GameObject.Find("Server Error");
        BtnOK = GameObject.Find("Btn_OK");

        ConnectingMsg = GameObject.Find("ConnectingMsg");
        // The connecting message stays visible until the server request in GetCoinData returns,
        // whatever the result.
        ConnectingMsg.GetComponent<Renderer>().enabled = true;

        StartCoroutine(GetCoinData());

    }
	
	// Update is called once per frame
	void Update () {
        if( !bStartAddCoin )
        {
            return;
        }
        // Restarts the animation whenever it finishes inside the window, so it loops until Period
        // seconds have passed since BeginTime.
        if (Time.time - BeginTime < Period)
        {
            if (!this.GetComponent<Animation>().isPlaying)
            {
                this.GetComponent<Animation>().Play();
            }
        }
    }

    public void StartAddCoin()
    {
        if (bConnectServerSuccess == false)
        {
            return;
        }
        BeginTime = Time.time;
        bStartAddCoin = true;

        string identity = PlayerPrefs.GetString("identity", string.Empty);
        if (identity == "S")
        {
            // Only identity "S" saves; with any other identity the count stays 0 and nothing is
            // sent.
            StartCoroutine(SaveCoinData());
        }

    }

    public void PlaySound()
    {
        // Clamped at zero so extra calls never show a negative count, but CoinTotal is still
        // incremented on every call.
        CurAddCoin--;
        if( CurAddCoin < 0 )
        {
            CurAddCoin = 0;
        }
        transform.GetChild(0).GetComponent<Text>().text = CurAddCoin.ToString();

        GameObject obj = GameObject.Find("CoinTotal");
        // Reads the running total back from its label, so that label must always hold an integer
        // or int.Parse throws.
        int TotalCoin = int.Parse(obj.transform.GetChild(0).GetComponent<Text>().text);
        TotalCoin++;
        obj.transform.GetChild(0).GetComponent<Text>().text = TotalCoin.ToString();

        this.GetComponent<AudioSource>().Play();
    }

    public void Dummy()
    {
    }

    protected IEnumerator GetCoinData()
    {

        string Account = PlayerPrefs.GetString("Account", string.Empty);
        string Msg = "Connecting server to get coins for account:  " + Account;
        print(Msg);

        string ServerName = Scene.GetServerName(Account);
        // The account goes into the query string unencoded.
        string LoginURL = ServerName + "/WebExtraGame.asmx/Game_GetUserGold?ACCOUNT_ID=" + Account;
        print(LoginURL);
        WWW loginReader = new WWW(LoginURL);
        yield return loginReader;
        ConnectingMsg.GetComponent<Renderer>().enabled = false;
        if (loginReader.error == null)
        {
            print("Connecting success! (GetCoinData)");

            XMLParser xmlParser = new XMLParser();
            XMLNode xmlNode = xmlParser.Parse(loginReader.text);

            // Takes the text of the first <string> element; that text is itself a JSON document.
            string result = xmlNode.GetValue("string>0>_text");

            // A null result means the text was not a JSON object; the same error UI as a failed
            // request is shown.
            Dictionary<string, object> dict = Json.Deserialize(result) as Dictionary<string, object>;
            if (dict == null)
            {
                Debug.Log("dict = NULL");
                ServerError.GetComponent<Renderer>().enabled = true;
                BtnOK.GetComponent<Renderer>().enabled = true;
                BtnOK.GetComponent<Collider2D>().enabled = true;

                GameObject btnNext = GameObject.Find("Btn_NextLevel");
                btnNext.GetComponent<Animation>().Play();
                btnNext.GetComponent<Collider2D>().enabled = true;
                yield break;
            }

            Dictionary<string, object> errors = dict["errors"] as Dictionary<string, object>;
            // "10200" is the only code treated as success; any other code goes to the error
            // branch.
            if (errors["error"].ToString() == "10200")
            {
                print("errors = " + errors["error"].ToString());

                Dictionary<string, object> values = dict["values"] as Dictionary<string, object>;
                print("value = " + values["value"].ToString());
                string sCoinNum = values["value"].ToString();

                // The server's gold value replaces whatever CoinTotal showed before.
                int iCoinNum = int.Parse(sCoinNum);

                GameObject obj = GameObject.Find("CoinTotal");
                obj.transform.GetChild(0).GetComponent<Text>().text = iCoinNum.ToString();

                bConnectServerSuccess = true;
                print("Get coin data successful!\n");

                GameObject houseObj = GameObject.Find("House");
                houseObj.GetComponent<Animation>().Play();


            }
            else
            {
                print("Get coin data failed!(" + errors["error"].ToString() + ")\n");
                ServerError.GetComponent<Renderer>().enabled = true;
                BtnOK.GetComponent<Renderer>().enabled = true;
                BtnOK.GetComponent<Collider2D>().enabled = true;

                GameObject obj = GameObject.Find("Btn_NextLevel");
                obj.GetComponent<Animation>().Play();
                obj.GetComponent<Collider2D>().enabled = true;
            }

        }
        else
        {
            print("Connecting failed! (GetCoinData) ==>" + loginReader.error + "\n");
            ServerError.GetComponent<Renderer>().enabled = true;
            BtnOK.GetComponent<Renderer>().enabled = true;
            BtnOK.GetComponent<Collider2D>().enabled = true;

            GameObject obj = GameObject.Find("Btn_NextLevel");
            obj.GetComponent<Animation>().Play();
            obj.GetComponent<Collider2D>().enabled = true;
        }

    }

    protected IEnumerator SaveCoinData()
    {

        string Account = PlayerPrefs.GetString("Account", string.Empty);
        string GameID = PlayerPrefs.GetString("GameID", string.Empty);

        string Msg = "Connecting server to save coins for account:  " + Account;
        print(Msg);

        // Re-reads the stored count rather than using the field, which PlaySound may already have
        // counted down.
        CurAddCoin = PlayerPrefs.GetInt("CurAddCoin", 0);

        string ServerName = Scene.GetServerName(Account);
        string LoginURL = ServerName + "/WebExtraGame.asmx/Game_SaveUserGold?ACCOUNT_ID=" + Account + "&GAME_ID=" + GameID + "&GOLD=" + CurAddCoin.ToString();
        print(LoginURL);
        WWW loginReader = new WWW(LoginURL);
        yield return loginReader;
        if (loginReader.error == null)
        {
            print("Connecting success! (SaveCoinData)");

            XMLParser xmlParser = new XMLParser();
            XMLNode xmlNode = xmlParser.Parse(loginReader.text);

            string result = xmlNode.GetValue("string>0>_text");

            Dictionary<string, object> dict = Json.Deserialize(result) as Dictionary<string, object>;
            if (dict == null)
            {
                Debug.Log("dict = NULL");
                yield break;
            }

            Dictionary<string, object> errors = dict["errors"] as Dictionary<string, object>;
            if (errors["error"].ToString() == "10200")
            {
                print("errors = " + errors["error"].ToString());

                Dictionary<string, object> values = dict["values"] as Dictionary<string, object>;
                // MiniJSON yields integers as long, so the value is unboxed to long before
                // narrowing; a direct (int) unbox would throw.
                int Count_TOTAL_GOLD = (int)(long)values["value"];

                if( Count_TOTAL_GOLD > 0 )
                {
                    // Clearing the stored count means a later save sends GOLD=0 instead of the
                    // same coins again.
                    PlayerPrefs.SetInt("CurAddCoin", 0);
                    print("Save coin data successful!\n");
                }
                else
                {
                    print("Save coin data failed!\n");
                }



            }
            else if (errors["error"].ToString() == "10300")
            {
                print("Save coin data failed!(10300)\n");
            }

        }
        else
        {
            print("Connecting failed! (SaveCoinData) ==>" + loginReader.error + "\n");
            // Only a transport error shows the error UI here; parse or server-code failures are
            // just logged.
            ServerError.GetComponent<Renderer>().enabled = true;
            BtnOK.GetComponent<Renderer>().enabled = true;
            BtnOK.GetComponent<Collider2D>().enabled = true;
        }

    }



}
