/*
 * A diver that dives and strokes 0.1 right and down on each Tap, floats back toward y = 1 by 0.05
 * per physics step, and marks the goal once x passes 100; GameOver reloads the current level.
 */
using UnityEngine;

public class Human : MonoBehaviour {

	private const float STROKE = 0.1f;
	private const float FLOAT_SPEED = 0.05f;
	private const float SURFACE_Y = 1f;
	private const float GOAL_X = 100f;
	public bool isDived;
	public bool isGoal;

	//タップされたら潜って、ひとかきで前へ下へ進む
	void Tap () {
		isDived = true;
		transform.position = transform.position + new Vector3(STROKE, -STROKE, 0);
	}

	void FixedUpdate () {
		if(!isDived || isGoal){
			return;
		}
		//かかないと水面へ浮かぶ
		transform.position = Vector3.MoveTowards(transform.position,
				new Vector3(transform.position.x, SURFACE_Y, transform.position.z), FLOAT_SPEED);
		if(GOAL_X < transform.position.x){
			isGoal = true;
		}
	}

	//酸素切れ：撤退してやり直す
	public void GameOver () {
		MainCamera.IsBeforeDead = true;
		Application.LoadLevel(Application.loadedLevel);
	}
}
