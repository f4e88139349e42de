/*
 * Hides its own object every frame once GameState.RemoveAdsActive is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveAdsButton : MonoBehaviour {

	private void Update()
	{
		if(GameState.RemoveAdsActive == true) { gameObject.SetActive(false); }
	}

}
