/*
 * Loads the named scene at once, with no transition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneFader : MonoBehaviour
{
    void fadeIn(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
