/*
 * Loads sfx/name from Resources and plays it once at the world origin.
 */
using UnityEngine;

public class GameManager : Service<GameManager>
{
    public static GameManager getInstance()
    {
        return Instance;
    }

    public void playSfx(string name)
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("sfx/" + name), Vector3.zero);
    }
}
