/*
 * Exposes the popup objects through a static instance set in Awake, with helpers to hide all five
 * or show the loading animation over the blur.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {
	public static PopupManager mee;
	public GameObject joiningRoom;
	public GameObject blurBoard;
	public GameObject waitingPop;
	public GameObject waitingPopClose;
	public GameObject loadingAnim;

	void Awake(){
		mee = this;
	}

	public void hideAllPopups(){
		joiningRoom.SetActive(false);
		blurBoard.SetActive(false);
		waitingPop.SetActive(false);
		waitingPopClose.SetActive(false);
		loadingAnim.SetActive(false);
	}

	public void showLoadAnimBlur(){
		loadingAnim.SetActive(true);
		blurBoard.SetActive(true);
	}
}
