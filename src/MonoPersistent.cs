using UnityEngine;

/// <summary>
/// A SingletonMono that is kept across scene loads. Instance is the first instance to wake.
/// </summary>
public class MonoPersistent<T> : SingletonMono<T> where T : MonoBehaviour
{
    public MonoPersistent()
    {
        dontDestroyOnLoad = true;
    }

    public static T Instance
    {
        get
        {
            return Inst;
        }
    }
}
