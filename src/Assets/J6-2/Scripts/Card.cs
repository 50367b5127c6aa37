using UnityEngine;

public class Card : MonoBehaviour {
	public	int		QuizIdx;		// 該卡片的 Quiz 編號
	public	string	QuizText;		// 該卡片的文章
	
	J6_2_Scene	Scene;
	int 		Type;			// 題目型態, J6-2 共有 3 個不同遊戲類型, 這個是取關卡的結果

	// Use this for initialization
	void Start () {
		Scene = GameObject.Find ( "Scene" ).GetComponent<J6_2_Scene>();
		Type = Scene.GetLevelType();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// 隱藏卡片
	void	Hideself () {
		// 類型0, 與類型1 都要隱藏 Pic, 類型2 要隱藏文章
		GetComponent<Renderer>().enabled = false;
		GetComponent<Collider2D>().enabled = false;
		
		if ( Type == 0 || Type == 1 ) {
			ST_Util.FindDescendantObject ( gameObject, "Pic" ).GetComponent<SpriteRenderer>().enabled = false;
		}
		
		if ( Type == 2 ) {
			if ( ST_Util.FindDescendantObject ( gameObject, "TextZone" ).transform.childCount > 0 )
				Destroy ( ST_Util.FindDescendantObject ( gameObject, "TextZone" ).transform.GetChild(0).gameObject );
		}
	}
	
	void	OnMouseDown () {
		if ( Scene.bGameOver ) return;
		if ( Scene.bPause ) return;
		if ( Scene.bLevelComplete ) return;
		
		

		// 卡片被點選, 停止產生卡片並重設卡片編號
		GameObject.Find ( "CardSpawner" ).GetComponent<CardSpawner>().bPause = true;
		GameObject.Find ( "CardSpawner" ).GetComponent<CardSpawner>().CardIdx = 0;

		
		// 接著把卡片組群中的卡片移除
		// 同時把所有卡片的碰撞關閉
		GameObject CardObjGroup = GameObject.Find ( "CardObjGroup" );
		if ( CardObjGroup.transform.childCount > 0 )
			Destroy ( CardObjGroup.transform.GetChild(0).gameObject );
		
		for ( int i = 0; i < 3; i++ ) 
			GameObject.Find ( "Card" + i.ToString() ).GetComponent<Collider2D>().enabled = false;
		
		// 依據選取卡片來作判斷
		// 判斷規則: 當題目為 trolley 出現 cart 正確, 題目  cart 出現 trolley 也正確
		if ( QuizText == Scene.CurQuizText ) {	// 正確答案
			Scene.GuessRight();
		} else if ( QuizText == "cart" && Scene.CurQuizText == "trolley" 
			  || QuizText == "trolley" && Scene.CurQuizText == "cart" ) {
			if ( Type == 0 || Type == 1 ) {
				Scene.GuessRight();
			} else {
				Vector3 pos = transform.position;
				pos.y++;
				Scene.DecreaseTime ( 5, pos );
				
				print ( "Wrong text: " + QuizText );
				Scene.GuessWrong();
			}
		} else {
			Vector3 pos = transform.position;
			pos.y++;
			Scene.DecreaseTime ( 5, pos );
			
			print ( "Wrong text: " + QuizText );
			Scene.GuessWrong();
		}
	} // OnMouseDown
}
