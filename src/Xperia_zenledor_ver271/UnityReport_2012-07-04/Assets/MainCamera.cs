using UnityEngine;

public class MainCamera : MonoBehaviour {

	public GameObject HumanObj;
	public GameObject HumanObj2;
	public Human human;
	public Human human2;

	public static bool IsBeforeDead = false;

	// Use this for initialization
	void Awake () {
		// The flag is static, so it survives a scene reload; it is cleared here so only the next
		// Awake sees it.
		if(IsBeforeDead){//撤退で戻ってきた場合
			IsBeforeDead = false;
			human.gameObject.SetActive(false);
			human2.gameObject.SetActive(true);
		}else{//通常スタート時
			human.gameObject.SetActive(true);
			human2.gameObject.SetActive(false);
		}
		// After this swap, HumanObj and human always point at the active figure, which Update
		// follows.
		if(!human.gameObject.activeSelf){
			HumanObj = HumanObj2;
			human = human2;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Moves at most 0.2 units per frame toward the figure, with z held at -10.
		transform.position = Vector3.MoveTowards (
				transform.position,
				new Vector3(HumanObj.transform.position.x,HumanObj.transform.position.y,-10),
				0.2f);
		
		if (Input.GetMouseButtonDown(0)){
		    // Casts the ray and get the first game object hit
		    // タップしたスクリーン座標をUnityのワールド座標に変換
			Vector2 tapPoint = Camera.main.ScreenToWorldPoint( Input.mousePosition );
			
			// そのワールド座標にオブジェクトがあるか調べる
			Collider2D collition = Physics2D.OverlapPoint( tapPoint );
			
			// オブジェクトに当たっていて
			if( collition ){
				
				// 画面からこっちに向かってレイを放つ（画面外に出ないとifの中の処理が発動しない・・・ので発射地点は余裕を持って設定する）
				RaycastHit2D hit = Physics2D.Raycast( tapPoint, -Vector2.up );
				
				// レイが何かにぶつかったら
				if( hit ){
					
					// 当たったオブジェクトを送信する
					hit.collider.SendMessage( "Tap", SendMessageOptions.DontRequireReceiver );
				}
			}
		}
		
	}
}
