using UnityEngine;

/// <summary>
/// A spell's copy on the field: it plays once and ends a second later.
/// </summary>
public class Magic : MonoBehaviour
{
    public void play()
    {
        GetComponent<Animator>().SetTrigger("play");
        Destroy(gameObject, 1);
    }
}
