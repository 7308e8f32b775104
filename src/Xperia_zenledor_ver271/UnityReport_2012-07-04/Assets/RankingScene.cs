/*
 * Shows the ranking as a scrolling GUI list. If no name is saved, Start opens a name-entry window;
 * once a name exists, Init loads or creates a player id. Init posts the saved best time if there
 * is one, then requests the top 200 in either case. The reply is parsed into jsonData, and OnGUI
 * draws each entry as rank, name and time. The row whose user_id matches this player is
 * highlighted, and touch drags scroll the list.
 */
using UnityEngine;
using System;
using LitJson;

public class RankingScene : MonoBehaviour {
	private UnityEngine.Vector2 scrollPosition = UnityEngine.Vector2.zero;
	private string stringToEdit = "Samurai";
	private int _selected;
	private int margin_bottom = 100;
	private int line_height = 35;
	private RankingManager rnkMng;
	private JsonData jsonData;
	private string playerId;
	private GUIStyle myStyle,myStyle2;
	private bool doWindow0 = false;
	private int scViewHeight = 0;
	
	void Start () {
		myStyle = new GUIStyle();
		myStyle.normal.textColor = new Color(1.0f,1.0f,1.0f);
		myStyle.fontSize = 30;	
		myStyle2 = new GUIStyle();
		myStyle2.normal.textColor = new Color(1.0f,0.5f,0.0f);
		myStyle2.fontSize = 35;	
		
		if(PlayerPrefs.HasKey("Name"))
		{
			Init();
		}else{
			doWindow0 = true;
		}
	}
	
	//初期化
	void Init(){
		if(!PlayerPrefs.HasKey("PlayerID"))
		{
			Guid guid = Guid.NewGuid();
			// The "N" format gives 32 hex digits without hyphens. The id is saved to PlayerPrefs,
			// so later runs reuse it.
			playerId = guid.ToString("N");
			PlayerPrefs.SetString("PlayerID",playerId);
		}else{
			playerId = PlayerPrefs.GetString("PlayerID");
		}
		
		string playerName;
		
		if(PlayerPrefs.HasKey("Name"))
		{
			playerName = PlayerPrefs.GetString("Name");
		}else{
			playerName = "Samurai";
		}
		
	   rnkMng = GetComponent<RankingManager>();
	
		if(PlayerPrefs.HasKey("HightScore")){
			string total_time = PlayerPrefs.GetString("HightScore");
			// The top-200 request is chained from Comp, so the list is fetched only after the
			// score post finishes, whatever its status.
			rnkMng.SetScore(playerId,total_time,playerName,Comp);
		}else{
			rnkMng.GetTop200(RankComp);
		}
	}
	
	//スコアを送信した結果を待って、呼ばれる処理
	public void Comp(bool status, WWW www)
	{
		rnkMng.GetTop200(RankComp);
	}
	
	//スコアを取得した結果を待って、呼ばれる処理
	public void RankComp(bool status, WWW www)
	{
		// The reply is read in OnGUI as an indexable list of entries with score, user_id and name
		// fields.
		jsonData = LitJson.JsonMapper.ToObject(www.text);
	}
	
	
	void Update () {
	    if (Input.touchCount > 0)
		{		
			Touch touch = Input.touches [0];
			
			if (touch.phase == TouchPhase.Moved)
			{
				// Adds the finger's movement since the last frame to the vertical scroll offset.
				scrollPosition.y += touch.deltaPosition.y;
			}
		}
	}
	
	private void DoWindow0(int windowID)
	{
		GUI.Label(new Rect(10, 30, 250, 40), "ランキングで使用するユーザー名を入力して下さい",myStyle);
		stringToEdit = GUI.TextField(new Rect(Screen.width/2-200, 80, 400, 40), stringToEdit, 25);
		if (GUI.Button(new Rect(Screen.width/2-100, 180, 200, 60), "Save")){
			if(CheckName()){
				doWindow0 = false;
				Init();
			}
		}
	}
	
	//名前のチェック
	bool CheckName(){
		// Only an empty string is rejected; a name made of spaces is accepted.
		if(stringToEdit == string.Empty){
			return false;
		}else{
			PlayerPrefs.SetString("Name",stringToEdit);
			return true;
		}
	}
	
	void OnGUI()
	{
		if(doWindow0){
			// The window is centred horizontally, 60 pixels narrower than the screen, with a
			// height of 0.4 times its width.
			GUI.Window(0,new Rect(Screen.width/2 - (Screen.width-60)/2,(Screen.height/2)-200,Screen.width-60,(Screen.width-60)*0.4f), DoWindow0, "");
		}
		
		scrollPosition = GUI.BeginScrollView(new Rect(10,10,Screen.width-20,Screen.height-10),scrollPosition,new Rect(0,0,220,scViewHeight));
		if(jsonData != null){
		for(int i=0;jsonData.Count > i;i++){
			// The score string holds seconds. For example, 83.456 formats as 01:23:45, meaning
			// minutes, seconds and hundredths.
			float score = float.Parse((string)jsonData[i]["score"]);
			string time = string.Format("{0:00}:{1:00}:{2:00}",(Math.Floor(score/60)),(Math.Floor(score%60)),(Math.Floor((score%1)*100)));
			if((string)jsonData[i]["user_id"] == playerId){
				GUI.Label(new Rect(30,margin_bottom*i,100,20),(i+1)+"位  "+jsonData[i]["name"],myStyle2);
				GUI.Label(new Rect(50,margin_bottom*i+line_height,100,20),"SCORE  "+time,myStyle2);
			}else{
				GUI.Label(new Rect(30,margin_bottom*i,100,20),(i+1)+"位  "+jsonData[i]["name"],myStyle);
				GUI.Label(new Rect(50,margin_bottom*i+line_height,100,20),"SCORE  "+time,myStyle);
			}
		}
		// The height is computed after drawing, so the scroll view uses the previous frame's
		// value. For example, 200 entries give 200*100+35 = 20035.
		scViewHeight = jsonData.Count*margin_bottom + line_height;
		}
		GUI.EndScrollView();
    }
}
