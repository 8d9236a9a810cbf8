/*
 * On wake, picks one of five sky sprites, Sky/sky_1 to sky_5, from Resources at random.
 */
using UnityEngine;

public class Sky : MonoBehaviour {

	void Awake () {
		int[] asrc = {1,2,3,4,5};
		int tsrc = asrc [Random.Range (0, asrc.Length)];

		GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Sky/sky_" + tsrc);
	}

}
