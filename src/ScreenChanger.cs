/*
 * Loads the named scene with Application.LoadLevel, replacing the current scene.
 */
using UnityEngine;

public class ScreenChanger : MonoBehaviour {

	public void LoadScene(string name){
		Application.LoadLevel(name);
	}
}
