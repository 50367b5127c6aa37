/*
 * Spawns card objects under CardObjGroup, cycling CardIdx through 0, 1 and 2 so each card gets
 * that index and plays the matching CardMove animation. Update does nothing while bPause is set.
 * CurSpawnTime starts at zero, so spawning can begin on the first unpaused frame, and each Spawn
 * then sets the interval to SpawnTime.
 */
using UnityEngine;
public class CardSpawner : Spawner {

    public GameObject CardObj;
    public int CardIdx = 0;
    public bool bPause = true;

    J6_2_Scene MainScene;
    GameObject CardObjGroup;
    
    // Use this for initialization
    public override void Start () {
        base.Start ();
        CurSpawnTime = 0;
        MainScene = GameObject.Find ("Scene").GetComponent<J6_2_Scene> ();
        CardObjGroup = GameObject.Find ("CardObjGroup");
    }
    
    // Update is called once per frame
    public override void Update () {
        if (bPause) {
            return;
        }
        if (Time.time - BeginTime > CurSpawnTime) {
            BeginTime = Time.time;
            Spawn ();
        }
    }
    
    public override void Spawn()
    {
        GameObject cardObj;
        cardObj = (GameObject)GameObject.Instantiate (CardObj);

        cardObj.GetComponent<CardObj>().CardIdx = CardIdx;
        cardObj.GetComponent<Animation>().Play(string.Format("CardMove{0}", CardIdx));

        cardObj.transform.SetParent(CardObjGroup.transform);

        // Wraps the index after 2 back to 0, so cards get 0, 1, 2, 0 and so on.
        CardIdx = (CardIdx + 1) % 3;
        CurSpawnTime = SpawnTime;
    }
}
