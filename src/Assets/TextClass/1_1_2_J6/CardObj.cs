/*
 * Refills the card named "Card" plus CardIdx with a new quiz, then removes this helper object.
 * Killself picks either the scene's current answer or a random fake index, then sets the card's
 * index, text and picture, makes it opaque, shows it and plays its animation. Level types 0 and 1
 * show the picture; other types build the quiz text from letter sprites, scaled into a fixed zone.
 * Start must run first so that Scene is cached.
 */
using UnityEngine;

public class CardObj : MonoBehaviour {
    public int CardIdx;
    J6_2_Scene Scene;
    // Use this for initialization
    void Start () {
        Scene = GameObject.Find ("Scene").GetComponent<J6_2_Scene> ();
    }
	
    // Update is called once per frame
    void Update () {
	}
	
    void Killself()
    {
        GameObject CardObj;
        int NewQuizIdx;
        string NewQuizText;

        CardObj = GameObject.Find ("Card" + CardIdx.ToString ());
        // Random.Range with ints excludes its upper bound, so this yields 0 to 2 and the real
        // answer comes up about one time in three.
        if (Random.Range (0,3) == 0) {
            NewQuizIdx = Scene.CurQuizIdx;
            NewQuizText = Scene.CurQuizText;
        }else{
            // CurFakeIdxList must be non-empty here; the drawn value indexes both QuizStringList
            // and QuizSpriteList.
            NewQuizIdx = Scene.CurFakeIdxList[Random.Range(0, Scene.CurFakeIdxList.Count)];
            NewQuizText = Scene.QuizStringList[NewQuizIdx];
        }

        CardObj.GetComponent<Card> ().QuizIdx = NewQuizIdx;
        CardObj.GetComponent<Card> ().QuizText = NewQuizText;

        ST_Util.FindDescendantObject(CardObj, "Pic").GetComponent<SpriteRenderer> ().sprite = Scene.QuizSpriteList [NewQuizIdx];

        // Alpha goes back to 1 so a card that was faded out is shown fully opaque again.
        Color cc = CardObj.GetComponent<SpriteRenderer> ().color;
        cc.a = 1f;
        CardObj.GetComponent<SpriteRenderer> ().color = cc;

        CardObj.GetComponent<Renderer> ().enabled = true;
        CardObj.GetComponent<Animation> ().Play();

        int type = GameObject.Find("Scene").GetComponent<J6_2_Scene>().GetLevelType();

        if (type == 0 || type == 1)
        {
            GameObject quizObj;

            quizObj = ST_Util.FindDescendantObject(CardObj, "Pic");

            cc = quizObj.GetComponent<SpriteRenderer>().color;
            cc.a = 1f;
            quizObj.GetComponent<SpriteRenderer>().color = cc;

            quizObj.GetComponent<SpriteRenderer>().enabled = true;
        }else{

            GameObject quizObj;
            quizObj = ST_Util.FindDescendantObject(CardObj, "TextZone");

            // Only the first child is removed. Destroy is deferred until the end of the frame.
            if (quizObj.transform.childCount > 0)
            {
                Destroy(quizObj.transform.GetChild(0).gameObject);
            }

            GameObject wordObj = ST_Util.MakeWord(Scene.WordObj, Scene.LetterObj, NewQuizText
                                                        , Scene.LetterSpriteList, new Color(0f, 0f, 0f)
                                                        , 0.1f, 0f, false);
            Bounds zoneBnd = quizObj.GetComponent<SpriteRenderer>().bounds;
            Vector3 sz;

            sz = zoneBnd.size;
            // The zone is fixed at 4.5 by 1, whatever the sprite's own bounds are, so its ratio is
            // always 4.5.
            sz.x = 4.5f;
            sz.y = 1f;
            zoneBnd.size = sz;

            float fzoneRatio = zoneBnd.size.x / zoneBnd.size.y;
            Bounds wordBnd = ST_Util.GetMaxBounds(wordObj, false);
            float fwordRatio = wordBnd.size.x / wordBnd.size.y;

            float fScale = 1;
            // Scaling by the limiting side keeps the aspect ratio. For example, a 9 by 1 word
            // (ratio 9) gets 4.5/9 = 0.5, and a 2 by 1 word gets 1/1 = 1.
            if (fwordRatio > fzoneRatio)
            {
                fScale = zoneBnd.size.x / wordBnd.size.x;
            }else{
                fScale = zoneBnd.size.y / wordBnd.size.y;
            }
            wordObj.transform.localScale = new Vector3(fScale, fScale, 1);
            wordObj.transform.SetParent(quizObj.transform);
            wordObj.transform.localPosition = new Vector3(0, 0, 0);
            wordObj.transform.localEulerAngles = new Vector3(0, 0, 0);

            Animation[] anims = wordObj.GetComponentsInChildren<Animation>();

            foreach (Animation anim in anims)
            {
                anim.Play("QuizLetter_FadeOut");
            }
        }

        // The card's collider is switched back on, and the Destroy call removes this helper, not
        // the card.
        CardObj.GetComponent<Collider2D>().enabled = true;
        Destroy (gameObject);
    }
}
