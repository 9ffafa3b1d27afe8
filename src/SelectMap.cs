/*
 * Map selection screen. It shows the tank level, logs the map name as an analytics event before
 * loading scene curLevel plus 2, or returns to MainMenu.
 */
using UnityEngine;

public class SelectMap : MonoBehaviour {
	public GameObject loadingObject;
	public UILabel level;
	void OnEnable(){
		level.text = "Level "+ GameManager.TankLevel.ToString();
	}
	public void OnSelectMap(){
		FlurryAgent.Instance.logEvent (GameManager.mapName);
		loadingObject.SetActive (true);
		Application.LoadLevel (GameManager.instance.curLevel+2);
	}
	public void BackMapButton(){
		AdManager.instance.LoadScene("MainMenu");

	}

}
