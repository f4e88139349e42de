/*
 * Holds the play flag that other scripts read and, at Start, builds the map and initialises ads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //MANAGERS
    private Map mapManager;
    private Gui guiManager;
    public CameraManager cameraManager;

    //SYSTEM
    public bool playGame;
    public bool firstTouchPlay;

    private bool protectStartbutton;

    void Start()
    {
        mapManager = GetComponent<Map>();
        guiManager = GetComponent<Gui>();
        cameraManager = GetComponent<CameraManager>();

        mapManager.NewMap();
        Advertisements.Instance.Initialize();
    }

    /// <summary>
    /// protectStartbutton lets only the first call count; the timer and its icon start one second
    /// later through PlayStartGameTime.
    /// </summary>
    public void StartGame()
    {
        if (!protectStartbutton)
        {
            guiManager.CallCrystalTitle();
            protectStartbutton = true;
            playGame = true;
            guiManager.PlayButtonAudio();
            Invoke("PlayStartGameTime", 1f);
        }
    }

    public void ShowLeaderboads()
    {
        // Leaderboards open only while not playing.
        if (!playGame)
        {
            GameServices.Instance.ShowLeaderboadsUI();
            guiManager.PlayFooterButton();
        }
    }


    /// <summary>
    /// Invoked by name, so renaming it stops the delayed timer start.
    /// </summary>
    public void PlayStartGameTime()
    {
        guiManager.timeStart = true;
        guiManager.timeAnimator.Play("TimeIcon");
    }
}
