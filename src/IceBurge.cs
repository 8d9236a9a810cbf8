/*
 * Moves the iceberg to a point and fires its ground animation trigger.
 */
using UnityEngine;

public class IceBurge : MonoBehaviour
{
    public void ground(Vector3 position)
    {
        transform.position = position;
        GetComponent<Animator>().SetTrigger("ground");
    }
}
