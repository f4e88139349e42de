/*
 * Keeps one camera object active out of parallel arrays indexed by the saved Prefs.GameCamera,
 * cycles through them and tells the ball which camera to follow and how far back. The last entry
 * is kept for a separate ball camera that CallBallCamera and CallCurrentCamera swap in and out.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    public int[] CameraId;             // Selected Camera Id
    public string[] CameraName;        // Selected Camera Name

    public Camera[] GameCameras;       // Selected Camera
    public GameObject[] GameCamerasObj; // Selected Camera Objects

    public float[] CameraBackPos;

    private Ball ballScript;

    //Button Text
    public Text cameraButtonText;

    private int totalCam;


    private void Start()
    {
        GameCamerasObj[Prefs.GameCamera].SetActive(true);
        cameraButtonText.text = CameraName[Prefs.GameCamera];
        totalCam = CameraId.Length - 1;
    }

    public void ChangeCamera()
    {
        int lastCam = Prefs.GameCamera;
        int activeCam = lastCam + 1;

        // The cycle stops before the last index: with four cameras totalCam is 3, so choices run
        // 0, 1, 2, 0.
        if (activeCam >= totalCam)
            activeCam = 0;

        Prefs.GameCamera = activeCam;

        GameCamerasObj[lastCam].SetActive(false);
        GameCamerasObj[Prefs.GameCamera].SetActive(true);
        cameraButtonText.text = CameraName[Prefs.GameCamera];

        //Update Ball Camera
        ballScript = GameObject.FindGameObjectWithTag("Ball").GetComponent<Ball>();
        ballScript.gameCam = GameCameras[Prefs.GameCamera];
        ballScript.gamecamBackpos = CameraBackPos[Prefs.GameCamera];

    }

    public void CallBallCamera()
    {
        GameCamerasObj[Prefs.GameCamera].SetActive(false);
        GameCamerasObj[totalCam].SetActive(true);
    }

    public void CallCurrentCamera()
    {
        GameCamerasObj[totalCam].SetActive(false);
        GameCamerasObj[Prefs.GameCamera].SetActive(true);
    }


}
