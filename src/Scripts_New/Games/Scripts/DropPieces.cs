/*
 * Between Play and Stop, drops PiecesOneTime random PieceList prefabs every SpawnTime seconds,
 * scattered across the camera's view width.
 */
using UnityEngine;

public class DropPieces : MonoBehaviour 
{
	private float BeginTime;
	private float Distance;
	
	private bool bPlay;

	public GameObject[] PieceList;
	public int PiecesOneTime = 8;
	public float SpawnTime = 0.75f;
	public float z_offset;

	// Use this for initialization
	void Start () 
	{
		// This is half the visible width: orthographicSize 5 and aspect 1.6 give x in -8..8.
		Distance = Camera.main.orthographicSize * Camera.main.aspect;
		BeginTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (! bPlay)
		{
			return;
		}
		
		if (PieceList.Length <= 0)
		{
			return;
		}
		
		float CameraPositionY = Camera.main.transform.position.y;
		if (Time.time - BeginTime > SpawnTime)
		{
			for (int i = 0; i < PiecesOneTime; i++)
			{
				// All spawn types are the same
				int SpawnType = Random.Range(0, PieceList.Length);
				
				GameObject piece = (GameObject)GameObject.Instantiate(PieceList[SpawnType]);
				
				float x = Random.Range(-Distance, Distance);
				float v = Random.Range(-1.5f, 1.5f);
				// The prefab's own y and z act as offsets: y adds the camera height plus up to
				// ±1.5 jitter, and z adds z_offset.
				piece.transform.position = new Vector3(x, CameraPositionY + piece.transform.position.y + v, piece.transform.position.z + z_offset);
			}
			BeginTime = Time.time;
		}
	}
	
	public void Play()
	{
		bPlay = true;
	}
	
	public void Stop()
	{
		bPlay = false;
	}


}
