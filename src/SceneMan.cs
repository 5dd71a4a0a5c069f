/*
 * Loads a scene by its name, or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneMan : MonoBehaviour
{
    public void setScene(string sc)
    {
        SceneManager.LoadScene(sc);
    }

    public void exit()
    {
        Application.Quit();
    }
}
