using UnityEngine;

using UI;
using Utils;

/// <summary>
/// Empty component: Unity still calls its Start and Update hooks, which do nothing.
/// </summary>
public class PopupHolder : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
