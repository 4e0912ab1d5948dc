/*
 * Menu button handlers: PlayGame loads the scene at build index 1 asynchronously, and QuitGame
 * closes the application, which has no effect in the Editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Start : MonoBehaviour
{
    public GameObject canvas;

    public void PlayGame()
    {
        SceneManager.LoadSceneAsync(1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
