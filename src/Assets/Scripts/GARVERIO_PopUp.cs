/*
 * Cycles this object's SpriteRenderer through SpriteList, one frame every FrameTime seconds while
 * bPlay is set, and stops once the index wraps back to 0, then calls the scene's StartGame. Frame
 * 2 plays a boom sound and the second-to-last frame makes the object named "Dragon" visible.
 * DelayObjForGenNextQuiz only forwards GenNextQuiz to the same scene. Both components look up the
 * scene in Start.
 */
using UnityEngine;

public class GARVERIO_PopUp : MonoBehaviour {
	
	public bool bPlay = false;
	public Sprite[] SpriteList;
	
	public float FrameTime = 0.2f;

	private float BeginTime;
	private int CurIdx;
	private J6_1_Scene Scene;
	
	// Use this for initialization
	public virtual void Start () 
	{
		BeginTime = Time.time;
		Scene = GameObject.Find("Scene").GetComponent<J6_1_Scene>();
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (bPlay)
		{
			if (Time.time - BeginTime > FrameTime)
			{
				// The index wraps by modulo, so with 5 sprites it goes from 4 to 0, which ends
				// playback below.
				CurIdx = (CurIdx + 1) % SpriteList.Length;
				GetComponent<SpriteRenderer>().sprite = SpriteList[CurIdx];
				BeginTime = Time.time;
				
				if (CurIdx == 0)
				{
					bPlay = false;
					Scene.StartGame();				
				}
				else if (CurIdx == 2)
				{
					Scene.PlayBoomSound(0.25f);
				}
				else if (CurIdx == SpriteList.Length - 2)
				{
					GameObject obj = GameObject.Find("Dragon");
					obj.GetComponent<Renderer>().enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// With bChangeFirst set, the first frame change happens at once instead of after FrameTime.
	/// </summary>
	public void Play(bool bChangeFirst = false)
	{
		if (bChangeFirst)
		{
			CurIdx = ( CurIdx + 1) % SpriteList.Length;
			GetComponent<SpriteRenderer>().sprite = SpriteList[CurIdx];
		}
		BeginTime = Time.time;
		bPlay = true;
	}
}
public class DelayObjForGenNextQuiz : MonoBehaviour {
	
	private J6_1_Scene Scene;

	// Use this for initialization
	void Start () {
		Scene = GameObject.Find("Scene").GetComponent<J6_1_Scene>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void GenNextQuiz()
	{
		Scene.GenNextQuiz();
	}
}
