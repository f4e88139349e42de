/*
 * Hides the touch-to-play prompt and its background when the scene starts.
 */
using UnityEngine;

public class TouchPlay : MonoBehaviour {

	public GameObject touchPlay;
	public GameObject touchPlayBg;

	void Start () {
		touchPlay.SetActive(false);
		touchPlayBg.SetActive(false);
	}

}
