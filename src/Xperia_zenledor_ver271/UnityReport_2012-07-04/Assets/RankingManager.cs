/*
 * Talks to a remote ranking service. Each helper appends a query string to rankingUrl, GET and
 * POST create the WWW request, and a coroutine waits for it to finish. The coroutine then calls
 * the caller's callback with true when WWW reports no error, and false otherwise. Callers receive
 * the WWW itself and read the response body from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingManager : MonoBehaviour {
	
	public string rankingUrl = "http://ranking.example/gameranking/t_samurai_swim.php";

	// Response handler
	public delegate void OnComplete(bool status, WWW www);
	
	// Post scores
	public void SetScore(string id, string score, string name, OnComplete callBack)
	{
		Dictionary<string, string> post = new Dictionary<string, string>();
		
		post.Add("user_id", id);
		post.Add("name", name);
		post.Add("score", score);
		
		// The fields go in a form body, while the request type goes in the query string.
		POST("?type=set_score", post, callBack);
	}
	
	// ランキング トップ200
	public void GetTop200(OnComplete callBack)
	{
		GET("?type=get_top200", callBack);
	}
	
	// ランキング トータル参加者数
	public void GetTotalPlayer(OnComplete callBack)
	{
		GET("?type=get_total_player", callBack);
	}
	
	// ランキング 自分の順位
	public void GetMyRank(int id, OnComplete callBack)
	{
		// The id is an int here, while SetScore takes the id as a string.
		GET("?type=get_myrank&user_id=" + id, callBack);
	}
	
	// Begin to Send GET Request
	public void GET(string url, OnComplete callBack)
	{
		WWW www = new WWW(rankingUrl + url);
		
		StartCoroutine(WaitForRequest(www, callBack));
	}
	
	// Begin to Send POST Request
	public void POST(string url, Dictionary<string, string> post, OnComplete callBack)
	{
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, string> post_arg in post)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		
		WWW www = new WWW(rankingUrl + url, form);
		
		StartCoroutine(WaitForRequest(www, callBack));
	}
	
	// Handling Response
	private IEnumerator WaitForRequest(WWW www, OnComplete callBack)
	{
		// Yielding the WWW suspends the coroutine until the request completes.
		yield return www;
		
		// check for errors
		if(www.error == null)
		{
			callBack(true, www);
		}
		else
		{
			callBack(false, www);
		}
	}
}
