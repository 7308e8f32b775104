/*
 * Shrinks the object while it is pressed and restores a larger scale on release, then calls Show
 * on an AppCManager if one is found.
 */
using UnityEngine;

public class ShowAd : MonoBehaviour {

	void	OnMouseDown() {
		Vector2	scale = new Vector2 (0.1f, 0.1f);
		transform.localScale = scale;
	}
	
	void	OnMouseUp() {
		Vector2	scale = new Vector2 (0.135f, 0.135f);
		transform.localScale = scale;

		AppCManager appController = FindObjectOfType<AppCManager>();
		if(appController != null){
			appController.Show();
		}
	}
}
