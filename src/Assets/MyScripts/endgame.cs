/*
 * Exits the running application when Quit is called; the editor ignores this.
 */
using UnityEngine;

public class endgame : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
