/*
 * Drives the game screen's UI from one component that fetches its sibling managers in Start and is
 * then called by them and by UI buttons. Each frame, Update runs two clocks. One is an ad cooldown
 * that counts only during play and arms an interstitial every 30 seconds. The other is the level
 * countdown, which fills the two time bars and, at zero, runs TimeDeathResetGui to show the retry
 * area, stop play and try the armed interstitial. The other methods switch between the home,
 * ball-selection, settings and rate views, show random title lines for three seconds, and map the
 * stored sound flag onto the sound button sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gui : MonoBehaviour {

	//Scripts
	private GameManager gameManager;
	private GdprManager gdprManager;
	public Audio audioManager;
	private Map mapManager;
	private CameraManager camManager;
    private Skin skinManager;
    private Share shareManager;

    //Text
    public Text levelText;

	public Text leftTimeText;
	public Image timeBarLeft;
	public Image timeBarRight;
	/// <summary>
	/// Length of a full countdown in seconds; the bars show timeLeft as a fraction of it, and
	/// TimeDeathResetGui refills timeLeft to it.
	/// </summary>
	public float maxTime = 10.0f;

	public Text textAddScore;

	public Text textTotalScore;

	//Other variables
	public GameObject timeImage;
	public Animator timeAnimator;

	public GameObject gameFooter;

	public Transform gameHome;
	public Transform canvasGame;

	public float timeLeft;

	public bool timeStart;
	public bool timeEnd;

	public bool deathTimeControl;

	public GameObject settingsPanel;

	public Transform confettiPrefab;

	public Animator gameRetryArea;
	public GameObject gameRetryAreaObj;


	public Animator gameNextArea;
	public GameObject gameNextAreaObj;

	public int totalCollect;

	public GameObject continueActiveButton;

	/// <summary>
	/// Mirrors whether settingsPanel is shown so SettingsButton can toggle it; SettingsPanelFalse
	/// keeps the two in step when the panel is closed from elsewhere.
	/// </summary>
	private bool settingsCheck;

	public bool passTimeEnable;

    public bool continueEnable;

    public GameObject noAdsButton;

    /// <summary>
    /// Threshold in seconds for the one-shot timer sound in CallTimerEffect; at -1 the check stays
    /// off, and it goes back to -1 after firing.
    /// </summary>
    public int calcTimerEfc = -1;

    public bool timerEffect;

	public GameObject gameHeader;
	public GameObject gameBack;

	public GameObject ballSelect;

	public GameObject ballScreen;

	public Text gameTitleText;

	public GameObject gameTitleObj;

	public int passCount;

	public Transform scoreImageEffect;

	public Transform scoreIconPos;

	public GameObject newLevelUnlocked;

	public Text newLevelUnlockedText;

	/// <summary>
	/// Records that NewLevelTeleport has moved the unlock banner off-screen, so the next call knows
	/// to bring it back.
	/// </summary>
	public bool newLevelTeleportBool;

	public Image SoundButtonImage;

	public Sprite SoundButtonOn;
	public Sprite SoundButtonOff;

	public bool ballSelectBool;

	/// <summary>
	/// Seconds of play left before the next interstitial may be shown.
	/// </summary>
	private float adTimeLeft;

	public bool adTimeControl;

	public GameObject gdprButton;

	public GameObject restoreButton;

    //Rate

    public GameObject blackTranBg;

    public GameObject RatePanel;

    private string storeRateUrl;

    // Use this for initialization
    void Start () {
		gameManager = GetComponent<GameManager>();
		audioManager = GetComponent<Audio> ();
		gdprManager = GetComponent<GdprManager> ();
		mapManager = GetComponent<Map>();
		camManager = GetComponent<CameraManager> ();
        skinManager = GetComponent<Skin>();
        shareManager = GetComponent<Share>();

        InsGameHome();
        // Read once here, so CallCrystalTitle shows the count the map had at start.
        totalCollect = mapManager.collectCount;
        levelText.text = Prefs.GameLevel.ToString();
        textTotalScore.text = Prefs.GameScore.ToString() + " SCORE";

        //Animators
        timeAnimator = timeImage.GetComponent<Animator>();
		timeAnimator.Play ("TimeIconReset");

		//Active False
		settingsPanel.SetActive(false);
		gameRetryAreaObj.SetActive (false);
		gameNextAreaObj.SetActive (false);
		newLevelUnlocked.SetActive (false);

		SoundIconGet ();

		gdprButtonCheck ();

		restoreButtonCheck ();

		adTimeControl = false;

		adTimeLeft = 30f;

        // OpenAppStorePage opens this URL, so it only holds a value once Start has run.
        storeRateUrl = "market://details?id=" + shareManager.googlePlayStoreId;

    }

    // Update is called once per frame
    void Update () {

		// The ad cooldown drains only while a round is played and no interstitial is armed; when
		// it passes zero it arms ShowInterstitialAd and restarts at 30, so at most one
		// interstitial is offered per 30 seconds of play.
		if (!adTimeControl && gameManager.playGame) {

			adTimeLeft -= Time.deltaTime;

			if (adTimeLeft < 0f) {

				adTimeControl = true;
				adTimeLeft = 30f;

			}

		}
			
		if (timeStart) {

			// Both bars show the remaining fraction, e.g. 4 of 10 seconds gives 0.4, and the label
			// keeps at most two decimals, so 3.456 shows as 3.46.
			if (timeLeft > 0f) {

				timeLeft -= Time.deltaTime;

				timeBarLeft.fillAmount = timeLeft / maxTime;
				timeBarRight.fillAmount = timeLeft / maxTime;	

				leftTimeText.text = string.Format ("{0:0.##}", timeLeft);


			} else {

				// Time ran out; TimeDeathResetGui clears timeStart, so this branch runs once per
				// countdown.
				TimeDeathResetGui ();

			}

		}

		CallTimerEffect ();

    }

	//Close Ball Screen
	public void CloseBallScreen() {

		gameHeader.GetComponent<Animator> ().Play ("GameHeaderStart");
		gameBack.GetComponent<Animator> ().Play ("BackHomeEnd");

		// The footer comes back only on the home screen; during a round it is sent out.
		if (!gameManager.playGame) {

			gameFooter.GetComponent<Animator> ().Play ("GameFooterStart");

		} else {

			gameFooter.GetComponent<Animator> ().Play ("GameFooterEnd");

		}

		ballSelect.SetActive (false);
		ballScreen.SetActive (false);

		// Rebuilds the home view that OpenBallScreen destroyed; InsGameHome does nothing once the
		// first touch has started play.
		InsGameHome ();

		PlayFooterButton ();

		camManager.CallCurrentCamera ();

		BallSelectBoolFalse ();

		skinManager.ClearSelectBall ();

        // Second of the paired NewLevelTeleport calls; it brings the unlock banner back after
        // OpenBallScreen moved it away.
        NewLevelTeleport();

    }

	//Open Ball Screen
	public void OpenBallScreen() {

		// Ball selection opens only from the home screen, never during a round.
		if (!gameManager.playGame) {

			gameHeader.GetComponent<Animator> ().Play ("GameHeaderEnd");
			gameBack.GetComponent<Animator> ().Play ("BackHomeStart");

			gameFooter.GetComponent<Animator> ().Play ("GameFooterEnd");

			ballSelect.SetActive (true);
			ballScreen.SetActive (true);

			gameTitleObj.SetActive (false);

			DelGameHome ();

			SettingsPanelFalse ();

			PlayFooterButton ();

			camManager.CallBallCamera ();

			BallSelectBoolTrue ();

            NewLevelTeleport();
        }

    }

	public void gdprButtonCheck() {

		if (gdprManager.IsGDPRRegion ()) {

			gdprButton.SetActive (true);

		} else {

			gdprButton.SetActive (false);

		}

	}

	public void CallTimerEffect() {

		// Plays the timer sound once when the countdown drops below calcTimerEfc during play, then
		// turns the check off by setting the threshold back to -1; timerEffect also blocks a
		// repeat.
		if (!timerEffect && timeLeft < calcTimerEfc && gameManager.playGame) {

            PlayTimerAudio ();

            timerEffect = true;

            calcTimerEfc = -1;

		}

	}

	public void restoreButtonCheck() {

        // Hidden in every case, whatever the platform or state.
        restoreButton.SetActive(false);

	}

	public void InsGameHome() {

		// The home view is built only before the first touch has begun play.
		if (!gameManager.firstTouchPlay) {

			var gameHomeObj = Instantiate (gameHome, new Vector3 (0, 0, 0), Quaternion.identity);
			// Passing false keeps the prefab's own local layout under the canvas instead of its
			// world position.
			gameHomeObj.transform.SetParent (canvasGame.transform, false);

            // Index 0 makes it the parent's first child, so it draws beneath the rest of the
            // canvas UI; the tag lookup returns a single GameHome object.
            GameObject.FindGameObjectWithTag("GameHome").transform.SetSiblingIndex(0);

        }

	}

	public void ScoreEffect() {

		// Spawns the score icon effect under the canvas, at y 580 on 4:3 screens and at y 680 on
		// all others.
		if (CalcAspect ()) {

			Vector3 pos = new Vector3 (390, 580f, 0);

			var scoreIconObj = Instantiate (scoreImageEffect, pos, Quaternion.identity);
			scoreIconObj.transform.SetParent (canvasGame.transform, false);

		} else if(!CalcAspect ()){

			Vector3 pos = new Vector3 (390, 680f, 0);

			var scoreIconObj = Instantiate (scoreImageEffect, pos , Quaternion.identity);
			scoreIconObj.transform.SetParent (canvasGame.transform, false);

		}


	}

	private bool CalcAspect() {

		// Compares the height-to-width ratio by its first four characters, truncated, not rounded:
		// 768×1024 gives 1.3333, so "1.33" counts as 4:3; 1080×1920 gives "1.77"; a landscape 4:3
		// screen gives 0.75 and does not match.
		float calcAspect = ((float)Screen.height / Screen.width);

		// Invariant culture keeps '.' as the decimal separator, so the string comparison holds
		// under any device locale.
		string calcAspectText = calcAspect.ToString (System.Globalization.CultureInfo.InvariantCulture);

		string checkCalcFirstThree = calcAspectText.Length > 4 ? calcAspectText.Substring (0, 4) : calcAspectText;

		if (checkCalcFirstThree == "1.33") { //4:3

			return true;

		} else { //Other

			return false;

		}

	}

	public void NewLevelTeleport() {

		// Acts only while the banner is shown: the first call parks it off-screen at y 1500, the
		// next restores it at y -350. The open and close ball-screen calls rely on this
		// alternation, and an inactive banner leaves the flag unchanged.
		if (newLevelUnlocked.activeSelf && newLevelTeleportBool == false) {

			newLevelUnlocked.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, 1500f);

			newLevelTeleportBool = true;

		} else if (newLevelUnlocked.activeSelf && newLevelTeleportBool == true) {

			newLevelUnlocked.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, -350f);

			newLevelTeleportBool = false;

		}

	}


    //Open AppStore Method
    public void OpenAppStorePage()
    {
        Application.OpenURL(storeRateUrl);
    }

    public void DelGameHome() {

        // Destroys one object tagged GameHome; Unity removes it at the end of the current frame.
        Destroy(GameObject.FindGameObjectWithTag("GameHome"));

    }

    //Rate
    public void OpenRatePanel() {

        blackTranBg.SetActive(true);
        RatePanel.SetActive(true);

    }

    public void HideRatePanel() {


        blackTranBg.SetActive(false);
        RatePanel.SetActive(false);



	}

	public void CallHideRatePanel(){

		// Runs after half a second; Invoke finds the method by its name string, so the string must
		// match HideRatePanel.
		Invoke ("HideRatePanel", .5f);

	}

    //Settings Button
    public void SettingsButton() {

		// Settings only toggle from the home screen; during play the button does nothing, not even
		// the click sound.
		if (!gameManager.playGame) {

			audioManager.SoundPlay("Footer_Button");

			if (!settingsCheck) {

				settingsPanel.SetActive(true);

				settingsCheck = true;

            } else {

				settingsPanel.SetActive(false);

				settingsCheck = false;

            }

        }

    }

	public void ShowRewardedAd() {

		// CompleteMethod receives whether the video was watched to the end.
		Advertisements.Instance.ShowRewardedVideo (CompleteMethod);

	}

	private void CompleteMethod(bool completed, string advertiser) {

		// Either way the continue button is hidden, so a continue is offered once each time it is
		// shown. After a completed video, the retry area animates out and the map continues one
		// second later.
		if (completed) {

			continueActiveButton.SetActive (false);
			
			SettingsPanelFalse ();

			gameRetryArea.Play ("GameRetryEnd");

			Invoke ("RewCountineGo", 1f);

			CallTitleText (6);

		} else {

			continueActiveButton.SetActive (false);

		}

	}

	public void RewCountineGo() {

		mapManager.CountineMap ();

		// Adds 5 seconds to whatever timeLeft holds at that moment.
		timeLeft = timeLeft + 5f;

	}

    //Interstitial
    public void ShowInterstitialAd() {

		// Shows only when Update's cooldown has armed it and an ad is ready; showing disarms it,
		// while an unavailable ad leaves it armed for the next try.
		if (adTimeControl && Advertisements.Instance.IsInterstitialAvailable ()) {

			Advertisements.Instance.ShowInterstitial (InterstitialClosed);
			adTimeControl = false;

		}

	}

	//Interstitial Closed Method
	private void InterstitialClosed(string advertiser)
	{

	}

	//Settings Panel False
	public void SettingsPanelFalse() {

		settingsPanel.SetActive(false);

		settingsCheck = false;

	}

	public void CallBallSelectBoolTrue() {

		Invoke ("BallSelectBoolTrue", 1f);

	}

	public void BallSelectBoolTrue() {

		ballSelectBool = true;

	}

	public void BallSelectBoolFalse() {

		ballSelectBool = false;

	}

	//Time Death Reset
	public void TimeDeathResetGui() {

		// Time-out path: shows a time-up title, opens the retry area, stops the countdown and
		// play, and resets the bars and label.
		CallTitleText (4);

		gameRetryAreaObj.SetActive(true);

		timeStart = false;
		timeEnd = false;

		textAddScore.text = "0";

		timeAnimator.Play("TimeIconReset");

        // Image.fillAmount is clamped to 0..1, so passing maxTime gives full bars.
        timeBarLeft.fillAmount = maxTime;
        timeBarRight.fillAmount = maxTime;

		timeLeft = maxTime;

		leftTimeText.text = "0";

		GameFooterAnim(0);

		gameRetryArea.Play("GameRetryStart");

		// Cleared before ShowInterstitialAd, so Update's ad cooldown stops counting while the
		// retry area is up.
		gameManager.playGame = false;

		//Time Death Audio
		StopTimerAudio();
		PlayDeathAudio ();

		//Show Interstitial
		ShowInterstitialAd ();

	}

    //Ball Death, Reset Time
    public void TimeStopBallDeath()
    {

        // Ball-death counterpart of TimeDeathResetGui: it stops the countdown and shows retry, but
        // leaves timeLeft, the labels, playGame and audio untouched.
        gameRetryAreaObj.SetActive(true);

        timeStart = false;
        timeEnd = false;

        timeAnimator.Play("TimeIconReset");

        GameFooterAnim(0);

        gameRetryArea.Play("GameRetryStart");

    }

    //Footer Button Anim
    public void GameFooterAnim(int i) {

        Animator inanim = gameFooter.GetComponent<Animator>();

        // 0 brings the footer in; any other value sends it out.
        if (i == 0) {

            inanim.Play("GameFooterStart");

        } else {

            inanim.Play("GameFooterEnd");

        }

    }

    //************ SOUND ************
    public void SoundButton() {

		audioManager.SoundPlay("Footer_Button");

        // Prefs.GameSound uses 0 for on and 1 for off; the click is played before the flag flips.
        if (Prefs.GameSound == 0) { //Sound Close

			SoundButtonImage.sprite = SoundButtonOff;

            Prefs.GameSound = 1;

        } else { //Sound Open

			SoundButtonImage.sprite = SoundButtonOn;

            Prefs.GameSound = 0;

        }

    }

	public void SoundIconGet() {

		// Called from Start so the icon matches the saved setting.
		if (Prefs.GameSound == 0) { //Sound Open

			SoundButtonImage.sprite = SoundButtonOn;

		} else { //Sound Close

			SoundButtonImage.sprite = SoundButtonOff;

		}

	}

	public void PlayFooterButton() {

		audioManager.SoundPlay ("Footer_Button");

	}

	public void PlayButtonAudio() {

		audioManager.SoundPlay ("Button");

	}

	public void PlayDeathAudio() {

		audioManager.SoundPlay ("Death");

	}

	public void PlayRetryAudio() {

		audioManager.SoundPlay ("Retry");

	}

	public void PlayTimerAudio() {

		audioManager.SoundPlay ("Timer");

	}

	public void PlayCoinAudio() {

        audioManager.SoundPlay ("Coin");

	}

	public void StopTimerAudio() {

		audioManager.SoundStop ("Timer");

	}
    //***********************************

    public void noAdsHide() {

        noAdsButton.SetActive(false);

    }

    public void CallTitleText(int i) {

        // Cancelling the pending hide lets a new title stay its full three seconds even if one is
        // already up; the animator then replays its current state from the start.
        CancelInvoke("TitleTextFalse");

        //Text
        gameTitleText.text = GetUiText(i);

        //Obj
        gameTitleObj.SetActive(true);

        //Anim
        gameTitleObj.GetComponent<Animator>().Play(gameTitleObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0f);

        //Invoke
        Invoke("TitleTextFalse", 3f);

    }

	//Crystals Title
	public void CallCrystalTitle() {

		// Same display cycle as CallTitleText, using the crystal count read in Start.
		CancelInvoke("TitleTextFalse");

		//Text
		gameTitleText.text = "Collect " + totalCollect + " Crystals";

		//Obj
		gameTitleObj.SetActive(true);

		//Anim
		gameTitleObj.GetComponent<Animator>().Play(gameTitleObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0f);

		//Invoke
		Invoke("TitleTextFalse", 3f);

	}

    //Game Title False
    public void TitleTextFalse() {

        gameTitleObj.SetActive(false);

    }

    //Text Info Method
    public string GetUiText(int state) {

        List<string> uiArray = new List<string>();

        // State must be 0 to 6; any other value leaves the list empty, Random.Range(0, 0) returns
        // 0, and the indexing below throws.
        switch (state) {

        case 0: //Start

            uiArray = new List<string> { "roll!", "roll the ball!" };

            break;

        case 1: //Get Point < 0.5f

            uiArray = new List<string> { "at the last moment!", "nice timing!" };

            break;

        case 2: //Get Point < 1.5f

            uiArray = new List<string> { "it was fast!", "i like it", "super!", "so easy?", "ho ho ho", "easy peasy", "too fast!", "amazing!", "wow", "not normal", "ineffable!", "abracadabra!" };

            break;

        case 3: //Get Point < 2.5f

            uiArray = new List<string> { "nice", "good", "great", "cool", "yo yo", "addictive!", "that's it!", "yeah!", "it is okay", "wonderful"};

            break;


        case 4: //Time Death

            uiArray = new List<string> { "too slow!", "time's up!", "the time is over!", "time is flying", "somnambulist" };

            break;

        case 5: //Ball Death

            uiArray = new List<string> { "be careful!", "retry?", "change?", "not easy?", "lol", "it's funny", "puff" };

            break;

        case 6: //Countine

            uiArray = new List<string> { "last chance!", "go ahead!", "go on!" };

            break;

        }

        //Random Text
        int randomIndex = UnityEngine.Random.Range(0, uiArray.Count);

        // Integer Random.Range excludes its upper bound, so any entry can be picked, e.g. index 0
        // to 11 for state 2.
        return uiArray[randomIndex];

    }

}
