using UnityEngine;

/// <summary>
/// The loading page of LoadingScene: loads levelName when it starts.
/// </summary>
public class Loading : MonoBehaviour {
	public static string levelName;

	void Start(){
		Application.LoadLevel(levelName);
	}
}
