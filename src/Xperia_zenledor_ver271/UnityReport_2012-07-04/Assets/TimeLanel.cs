/*
 * Runs a race timer while the Human has dived and has not reached the goal, showing it as
 * minutes:seconds:hundredths. On the first frame the goal is seen, Goal saves the time as
 * NowScore. It also saves the time as HightScore if it beats the stored best, which defaults to
 * 9999 when none exists.
 */
using UnityEngine;

public class TimeLanel : MonoBehaviour {

	//タイマー
	GUIText gtxt;
	float time;
	public Human human;
	private bool isGoal;

	// Use this for initialization
	void Start () {
		// Replaces any inspector assignment with the first Human found in the scene.
		human = FindObjectOfType<Human>();
		gtxt = GetComponent<GUIText>();
	}
	
	// Update is called once per frame
	void Update () {
		//ダイブで人間がいる時刻からはじまる
		if(human.isDived && !human.isGoal){
			time += Time.deltaTime;
			string timerText = string.Format("{0:00}:{1:00}:{2:00}"
											,(Mathf.Floor(time/60))
											,(Mathf.Floor(time%60))
											,(Mathf.Floor((time%1)*100)));
			gtxt.text = timerText;
		}
		
		// The isGoal flag stops Goal from running more than once.
		if(human.isGoal && !isGoal){
			Goal();
		}
	}
	
	void Goal()
	{
		isGoal = true;
		
		string hightScore;
		if(PlayerPrefs.HasKey("HightScore")){
			hightScore = PlayerPrefs.GetString("HightScore");
		}else{
			hightScore = "9999";
		}
		
		float f_hightScore = float.Parse(hightScore);
		Debug.Log("time" + time + " --- hiTIme" + f_hightScore);
		if(time < f_hightScore){
			PlayerPrefs.SetString("HightScore", string.Empty + time);
		}
		
		PlayerPrefs.SetString("NowScore", string.Empty + time);
	}
}
