/*
 * Tracks an oxygen value on each physics step and displays it. The value refills while the head is
 * above y 0.8 and drains while the human has dived. It is passed to the Animator's "O2" parameter,
 * and six warning sprites are toggled by threshold. Start switches to human2 and head2 when the
 * first human is inactive, so the active states must already be set; MainCamera sets them in
 * Awake. Once the human reaches the goal, the value stops changing.
 */
using UnityEngine;

public class O2Gauge : MonoBehaviour {

	/// <summary>
	/// Upper clamp for BarVal, which starts at 1800.
	/// </summary>
	private const int MAX_O2 = 2500;
	public GameObject[] Bar;
	public Human human;
	public GameObject head;
	private int BarVal = 1800;
	public Human human2;
	public GameObject head2;

	Animator animator;
	// Use this for initialization
	void Start(){
		if(!human.gameObject.activeSelf){//撤退で戻ってきた場合
			human = human2;
			head = head2;
		}
		animator = GetComponent<Animator> ();
	}

	void Update(){}

	void FixedUpdate()
	{
		if (human.isGoal) {
			return;
		}

		//海中なら酸素消費して、水面なら回復する
		if(0.8f < head.transform.position.y){
			// Adds 2 per step. For example, 2499 becomes 2501 and is then clamped to 2500.
			BarVal+=2;
			if(MAX_O2 < BarVal){
				BarVal = MAX_O2;
			}
		}else if (human.isDived)
			BarVal-=2;

	    /*
        * アニメーションで表示する為、スクリプトでやる事は下記処理を追加したのみに変更
        * スプライトは5444SA0440042320.pngのSAを合成したものを使用することに注意する。
        */
		animator.SetInteger ("O2", BarVal);

        // Thresholds step down by 300. At 1400 only Bar[5] is shown; at 850, Bar[5], Bar[4] and
        // Bar[3] are shown.
        if (BarVal < 1500)
        {
            Bar[5].GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            Bar[5].GetComponent<SpriteRenderer>().enabled = false;
        }

        if (BarVal < 1200)
        {
            Bar[4].GetComponent<SpriteRenderer>().enabled = true;


        }
        else
        {
            Bar[4].GetComponent<SpriteRenderer>().enabled = false;
        }

        if (BarVal < 900)
        {
            Bar[3].GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            Bar[3].GetComponent<SpriteRenderer>().enabled = false;
        }

        if (BarVal < 600)
        {
            Bar[2].GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            Bar[2].GetComponent<SpriteRenderer>().enabled = false;
        }

        if (BarVal < 300)
        {
            Bar[1].GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            Bar[1].GetComponent<SpriteRenderer>().enabled = false;
        }

        // Bar[0] is only enabled here and is never disabled. GameOver is called on every physics
        // step while the value stays below 10.
        if (BarVal < 10)
        {
            Bar[0].GetComponent<SpriteRenderer>().enabled = true;
            human.GameOver();
        }
	}
}
