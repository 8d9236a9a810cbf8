using UnityEngine;

public class Ground : MonoBehaviour
{
    /// <summary>
    /// The battle is over: time stops.
    /// </summary>
    void over()
    {
        Time.timeScale = 0;
    }
}
