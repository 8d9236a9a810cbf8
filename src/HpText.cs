/*
 * Clones the inactive template at a position, activates the copy and shows the damage in its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpText : MonoBehaviour
{
    public GameObject template;

    public GameObject spawnText(Vector3 position, int damage)
    {
        GameObject item = Instantiate(template, position, Quaternion.identity);
        item.SetActive(true);
        item.GetComponent<Text>().text = damage.ToString();
        return item;
    }
}
