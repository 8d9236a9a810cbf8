/*
 * Base class holding a static reference to the first instance of T that wakes. Later instances
 * still run OnAwake but leave the reference alone.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public bool dontDestroyOnLoad = false;

    static T inst;
    public static T Inst
    {
        get
        {
            return inst;
        }
    }

    public void Awake()
    {
        if (inst == null)
        {
            inst = gameObject.GetComponent<T>();
            if (dontDestroyOnLoad)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
        OnAwake();
    }

    public void OnDestroy()
    {
        OnDestroyObject();
        // Only the registered instance clears the reference on destroy, and only it is kept across
        // scene loads when the flag is set.
        if (inst == this)
        {
            inst = null;
        }
    }
    public virtual void OnAwake()
    {
    }

    public virtual void OnDestroyObject()
    {
    }
}
