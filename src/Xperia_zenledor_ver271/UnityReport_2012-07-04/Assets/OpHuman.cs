using UnityEngine;

public class OpHuman : MonoBehaviour {

	private Vector3 statPos;
	// Use this for initialization
	void Start () {
		statPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = transform.position - Vector3.right * 0.01f;
		if(transform.position.x < -10){
			// Loops the figure: once it passes x -10, it jumps back to where it started.
			transform.position = statPos;
		}
	}
}
