/*
 * Captures the current screen as a PNG in the temporary cache and hands it, with a level message
 * and store link, to NativeShare, only while no game is being played.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class Share : MonoBehaviour {

	string shareText;
	public string googlePlayStoreId;
	public string itunesStoreId;
	/// <summary>
	/// Read from Prefs.GameLevel once in Start, so the shared level is the value from when the
	/// scene started.
	/// </summary>
	public int shareLevel;

	Gui guiManager;
	GameManager gameManager;

	public void Start() {
		shareLevel = Prefs.GameLevel;
		gameManager = FindObjectOfType<GameManager>();
		guiManager = GetComponent<Gui>();
	}


	public void ShareButton() {
		if(!gameManager.playGame) { StartCoroutine(TakeSSAndShare()); guiManager.PlayFooterButton(); }
	}

	private IEnumerator TakeSSAndShare() {
		if(shareLevel < 1) { shareLevel = 1; }
		shareText = "I'm at level "+ shareLevel +" in Roll Road ! https://play.google.com/store/apps/details?id="+ googlePlayStoreId +"  #RollRoad";
		        
            // ReadPixels needs the rendered frame, so the capture waits for the end of the frame.
            yield return new WaitForEndOfFrame();

            Texture2D ss = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
            ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height ), 0, 0 );
            ss.Apply();
            
            // Save the screenshot to the temporary cache
			string filePath = Path.Combine(Application.temporaryCachePath, "rollroad.png");
            File.WriteAllBytes(filePath, ss.EncodeToPNG());

            // To avoid memory leaks
            Destroy(ss);

			new NativeShare().AddFile(filePath).SetSubject("Roll Road").SetText(shareText).Share();
	}
	
}
