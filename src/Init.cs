using UnityEngine;
using UnityEngine.SceneManagement;

public class Init : MonoBehaviour {

    private GdprManager gdprManager;


    // Use this for initialization
    void Start () {

        gdprManager = GetComponent<GdprManager>();

        //GameServices init
        GameServices.Instance.LogIn (LoginComplete);
    }

    //
    // Called when Login is complete.
    // 
    private void LoginComplete(bool success)
    {
        // Consent is asked only once. In a GDPR region the scene load is left to the consent
        // panel, and elsewhere consent is set to true and the game loads. Login success is not
        // checked.
        if (!Advertisements.Instance.UserConsentWasSet())
        {

            if (gdprManager.IsGDPRRegion())
            {

                gdprManager.OpenGdprPanel();

            }
            else
            {

                //Gdpr Set
                Advertisements.Instance.SetUserConsent(true);

                //Init Load Game
                InitLoadGame();

            }

        }

        else
        {

            //Init Load Game
            InitLoadGame();

        }
        
    }

    public void InitLoadGame() { 

        // The "Game" scene must be in the build settings.
        SceneManager.LoadSceneAsync("Game");

    }

}
