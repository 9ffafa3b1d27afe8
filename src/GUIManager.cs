/*
 * Drives the in-game HUD. It switches among three cameras, steps the scope zoom, and passes
 * touch-button presses to Tank.instance as drive and steering values. It also allows firing only
 * when the shot button is full, and shows the timer and the game-over message. The zoom level
 * lives in the zoomValue label text, which both zoom buttons and SetCameraFieldofView compare,
 * with zoomInt kept alongside it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using Constants;

public class GUIManager : MonoBehaviour {
	
	public static GUIManager instance;
	
	public GameObject MoveJoyStickSprite;
	public GameObject AimJoyStick;
	public GameObject MoveButtons;
	public GameObject MoveJoyStick;
	
	public GameObject AboveCamera;
	public GameObject FrontCamera;
	public GameObject scopeCamera;
	public GameObject curCamera;
	public string shotCamera = "No";
	public TweenAlpha fire;
	
	public Transform scopeCameraTransform;
	public GameObject scopeView;
	public GameObject focusSprite;
	
	public GameObject zoomButton;
	public GameObject shotViewButton;
	public UILabel zoomValue;
	public UILabel shotCameratxt;
	public int zoomInt = 2;
	/// <summary>
	/// 0 is the overhead camera, 2 the front camera and 1 the scope. CameraViewChange cycles 0, 2,
	/// 1 and back to 0.
	/// </summary>
	public int cameraState;

	public GameObject guiCamera;
	
	public UILabel damageLabel;
	public UISlider damageValue;

	public GameObject gameOverLabel;

	public GameObject mainmenuButton;
	public UISprite shotButton;
	
	public GameObject alertCloseObject;
	public Transform centerTransform;

	public UILabel timeLabel;
	public UILabel killedCountLabel;
	public UISprite hp;
		
	void Start(){
		zoomInt = 1;
		shotCamera = "No";
		shotCameratxt.text = Language.Get("No");
		
		// Exactly one of the two movement controls is shown, chosen by GameManager.isJoyStick.
		MoveButtons.SetActive(!GameManager.isJoyStick);
		MoveJoyStick.SetActive(GameManager.isJoyStick);
	
		// A later copy removes only this component and leaves the first instance in place. The
		// settings above have already run on that copy.
		if (instance != null)
		{
			Destroy(this);
			return;
		}
		instance = this;
		
		curCamera = AboveCamera;
	}
	void PauseGame(){
	}
	
	public void CameraViewChange(){
		// The outgoing camera's shake is finished before it is hidden, and only the new camera is
		// active afterwards.
		curCamera.GetComponent<CameraShake>().FinishShake();
		curCamera.SetActive(false);
		if (cameraState == 0){
			cameraState =2;
			curCamera = FrontCamera;
			focusSprite.SetActive(true);
			scopeView.SetActive(false);
			zoomButton.SetActive(false);
			shotViewButton.SetActive(false);
			mainmenuButton.SetActive(true);
		}else if (cameraState == 1){
			cameraState =0;
			curCamera = AboveCamera;
			focusSprite.SetActive(false);
			scopeView.SetActive(false);
			zoomButton.SetActive(false);
			shotViewButton.SetActive(false);
			mainmenuButton.SetActive(true);
		}else if (cameraState == 2){
			cameraState =1;
			curCamera = scopeCamera;
			focusSprite.SetActive(false);
			scopeView.SetActive(true);
			zoomButton.SetActive(true);
			shotViewButton.SetActive(true);
		}
		curCamera.SetActive(true);
		
	}
	public void ShotButton(){
		// Firing needs a completely filled sprite. Emptying it blocks the next shot until the fill
		// is back at 1.
		if (shotButton.fillAmount == 1){
			Tank.instance.Shot();
			shotButton.fillAmount = 0;
		}
	}
	
	/// <summary>
	/// Steps 1x to 2x to 4x to 8x. At 8x the text stays the same, and only the field of view is
	/// applied again.
	/// </summary>
	void ZoomButton(){
		if (zoomValue.text == "1x"){
			zoomValue.text = "2x";
			zoomInt = 2;
		}else if (zoomValue.text == "2x"){
			zoomValue.text = "4x";
			zoomInt = 4;		
		}else if (zoomValue.text == "4x"){
			zoomValue.text = "8x";
			zoomInt = 8;	
		}
		SetCameraFieldofView();
		
	}
	/// <summary>
	/// Reverse of ZoomButton. At 1x nothing changes but the field of view is applied again.
	/// </summary>
	void ZoomInButton(){
		if (zoomValue.text == "4x"){
			zoomValue.text = "2x";
			zoomInt = 2;
		}else if (zoomValue.text == "8x"){
			zoomValue.text = "4x";
			zoomInt = 4;		
		}else if (zoomValue.text == "2x"){
			zoomValue.text = "1x";
			zoomInt = 1;	
		}
		SetCameraFieldofView();
		
	}
	
	/// <summary>
	/// Cycles No, Left, Front, with Tank.instance.scopeViewStatus set to 0, 1 and 2 to match.
	/// </summary>
	void CemraFollowButton(){
		if (shotCamera == "No"){
			shotCamera = "Left";
			shotCameratxt.text = Language.Get("Left");
			Tank.instance.scopeViewStatus = 1;
		}else if (shotCamera == "Left"){
			shotCamera = "Front";
			shotCameratxt.text = Language.Get("Front");
			Tank.instance.scopeViewStatus = 2;
		}else if (shotCamera == "Front"){
			shotCamera = "No";
			shotCameratxt.text = Language.Get("No");
			Tank.instance.scopeViewStatus = 0;
		}
	}
	/// <summary>
	/// The field of view is 60 divided by the magnification, so 4x gives 15. Any other label text
	/// leaves the camera unchanged.
	/// </summary>
	public void SetCameraFieldofView(){
		if (zoomValue.text == "1x"){
			scopeCamera.GetComponent<Camera>().fieldOfView = 60;
		}else if (zoomValue.text == "2x"){
			scopeCamera.GetComponent<Camera>().fieldOfView = 30;
		}else if (zoomValue.text == "4x"){
			scopeCamera.GetComponent<Camera>().fieldOfView = 15;
		}else if (zoomValue.text == "8x"){
			scopeCamera.GetComponent<Camera>().fieldOfView = 7.5f;
		}
	}
	
	/// <summary>
	/// Besides showing or hiding the GUI camera, this sets the follow status back to 0 and moves
	/// the scope camera onto the stored mount transform.
	/// </summary>
	public void SetScopeView(bool flag){
		guiCamera.SetActive(flag);
		Tank.instance.scopeViewStatus = 0;
		scopeCamera.transform.position = scopeCameraTransform.position;
		scopeCamera.transform.rotation = scopeCameraTransform.rotation;
		SetCameraFieldofView();
	}
	
	void ButtonQuit(){
		GameManager.instance.EndLevel();
	}
	
	
	//for mobile device
	public void BrakeOnPress(){
		
		Tank.instance.BrakeOnPress();
	}
	public void AcceleratorOnPress(){
		
		// Forward and reverse both call AcceleratorOnPress. Only direction, 1 or -1, tells them
		// apart.
		Tank.instance.direction = 1;
		Tank.instance.AcceleratorOnPress();
	}
	public void AcceleratorOnRelease(){
		Tank.instance.AcceleratorOnRelease();
	}
	
	public void BrakeOnRelease(){
		Tank.instance.BrakeOnRelease();
	}
	public void MoveBackOnPress(){
		Tank.instance.direction = -1;
		Tank.instance.AcceleratorOnPress();
	}
	public void MoveBackOnRelease(){
		Tank.instance.AcceleratorOnRelease();
	}
	
	/// <summary>
	/// These variants set verticalControl instead, with forward as -1, back as 1 and release as 0.
	/// </summary>
	public void AcceleratorOnPress1(){
		Tank.instance.verticalControl = -1;
	}
	public void AcceleratorOnRelease1(){
		Tank.instance.verticalControl = 0;
	}   
	void MoveBackOnPress1(){
		Tank.instance.verticalControl = 1;
	}
	void MoveBackOnRelease1(){
		Tank.instance.verticalControl = 0;
	}
	
	/// <summary>
	/// Left is 1 and right is -1. LeftOnRelease sets the axis to 0 whichever side set it.
	/// </summary>
	void LeftOnPress(){
		Tank.instance.horizontalControl = 1;
	}
	void RightOnPress(){
		Tank.instance.horizontalControl = -1;
	}
	void LeftOnRelease(){
		Tank.instance.horizontalControl = 0;
	}
	
	void CemraBackButton(){
		SetScopeView(true);
	}
	/// <summary>
	/// Must be started as a coroutine. Type 1 sets the label text to "time_out". The scale tween
	/// plays, and three seconds later EndLevel is called.
	/// </summary>
	public IEnumerator ShowGameOverLabel(int type) {
		GameObject label = instance.gameOverLabel;
		label.SetActive(true);
		if (type == 1){
			label.GetComponent<UILabel>().text = "time_out";
		}
		label.GetComponent<TweenScale>().enabled = true;
		yield return new WaitForSeconds(3);
		GameManager.instance.EndLevel();
		
	}
	
	public void ShowTime(int sec){
		// Negative times display as 00:00.
		if (sec<0){
			sec = 0;
		}
		// Minutes and seconds: 125 gives 02:05, and whole hours are dropped.
		int min = (sec/60)%60;
		int second = sec%60;
		timeLabel.text = string.Format("{0:D2}", min)+":" + string.Format("{0:D2}", second);
	
	}
	
}
