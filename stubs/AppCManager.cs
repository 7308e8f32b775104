// Stand-in for the appC ad SDK's AppCManager (an ad service, not rebuilt): Show() records and logs that the ad list was opened.
using UnityEngine;

public class AppCManager : MonoBehaviour {

	public int shown;

	public void Show () {
		shown++;
		Debug.Log("appC: ad list opened");
	}
}
