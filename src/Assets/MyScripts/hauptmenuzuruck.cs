/*
 * Loads the named main menu scene, first resetting the global time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class hauptmenuzuruck : MonoBehaviour
{
	public string mainMenuSceneName = "MainMenu";

	public void LoadMainMenu()
	{
		
		// Time scale carries across scene loads, so a paused value would freeze the menu.
		Time.timeScale = 1f; 
		SceneManager.LoadScene(mainMenuSceneName);
	}
}
