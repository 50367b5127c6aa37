/*
 * Toggles the pause menu. Each click flips bShow and applies it to the black overlay, to each
 * sub-button's Image and Button, and to the scene's pause flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Menu : MonoBehaviour
{
    public GameObject[] SubBtnList;
    private Scene Scene;
    private bool bShow = false;

    // Use this for initialization
    void Start()
    {
        Scene = GameObject.Find("Scene").GetComponent<Scene>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnMouseDown()
    {
        bShow = !bShow;

        GameObject.Find("BlackPlane").GetComponent<Image>().enabled = bShow;

        foreach (GameObject obj in SubBtnList)
        {
            obj.GetComponent<Image>().enabled = bShow;
            obj.GetComponent<Button>().enabled = bShow;
        }

        Scene.bPause = bShow;

        // start or stop coin

        Rigidbody2D[] bodyArr = FindObjectsOfType<Rigidbody2D>();
        // Only bodies active in the hierarchy are switched. Making them kinematic while the menu
        // is open stops physics from moving them.
        foreach (Rigidbody2D body in bodyArr)
        {
            if (body.gameObject.activeInHierarchy)
            {
                body.isKinematic = bShow;
            }
        }
    }

}
