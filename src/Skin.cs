/*
 * Runs the ball-skin picker. BallLevels, BallScores and BallMaterials are indexed by ball id, and
 * a carousel shows the current ball between its wrapped-around neighbours. Horizontal swipes while
 * Gui.ballSelectBool is set move nowBallId; CallBallInfo then shows the ball's level and score
 * requirements and its locked state, and SelectThisBall saves it to Prefs.GameSelectedBall once
 * both requirements are met.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Skin : MonoBehaviour {

	Gui guiManager;
	
	public int[] BallIds;
	public int[] BallLevels;
	public int[] BallScores;
	public int[] BallStatus;

	public Material[] BallMaterials;

	public GameObject BallSelect;
	public GameObject BallSelectLeft;
	public GameObject BallSelectRight;

	public Text BallSelectButtonText;

	public GameObject LockedBall;
	public GameObject UnlockedBall;

	public Text BallLockedReqTText;

	int selectedBallId;
	int nowBallId;

	int ballLength;

	Vector2 startTouchPosition;
	Vector2 endTouchPosition;

	int leftBallcalc;
	int rightBallcalc;

	int getPos;

	string levelText;
	string scoreText;

	void Start()
	{ 
		guiManager = GetComponent<Gui>();

		// Last valid index; the carousel wraps between 0 and this value.
		ballLength = BallIds.Length - 1;

		selectedBallId = Prefs.GameSelectedBall;

		nowBallId = selectedBallId;
		BallLeftRightCalc();

		BallSelect.GetComponent<Renderer>().material = BallMaterials[selectedBallId];

		// At start the requirement text always shows both lines, even when a requirement is 0,
		// unlike CallBallInfo.
		BallLockedReqTText.text = BallLevels[nowBallId].ToString() + " Level\n" + BallScores[nowBallId].ToString() + " Score";

		BallSelectButtonText.text = "SELECTED";
		LockedBall.SetActive(false);
		UnlockedBall.SetActive(true);
	}

	/// <summary>
	/// Returns the carousel to the saved ball; the requirement text is left as it was.
	/// </summary>
	public void ClearSelectBall()
	{
		selectedBallId = Prefs.GameSelectedBall;

		nowBallId = selectedBallId;
		BallLeftRightCalc();

		BallSelect.GetComponent<Renderer>().material = BallMaterials[selectedBallId];

		BallSelectButtonText.text = "SELECTED";
		LockedBall.SetActive(false);
		UnlockedBall.SetActive(true);
	}

	/// <summary>
	/// Puts the previous and next materials on the side balls, wrapping at both ends; with 5 balls,
	/// id 0 shows ball 4 on the left and ball 1 on the right.
	/// </summary>
	public void BallLeftRightCalc()
	{
		leftBallcalc = nowBallId - 1;
		if(leftBallcalc < 0) { BallSelectLeft.GetComponent<Renderer>().material = BallMaterials[ballLength]; }
		else { BallSelectLeft.GetComponent<Renderer>().material = BallMaterials[leftBallcalc]; }

		rightBallcalc = nowBallId + 1;
		if(rightBallcalc > ballLength) { BallSelectRight.GetComponent<Renderer>().material = BallMaterials[0]; }
		else { BallSelectRight.GetComponent<Renderer>().material = BallMaterials[rightBallcalc]; }
	}

	void Update () 
	{
		if(guiManager.ballSelectBool)
		{
			// left right
			if(Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began) { startTouchPosition = Input.GetTouch(0).position; }
			}

			if(Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Ended) 
				{
					endTouchPosition = Input.GetTouch(0).position;

					// The finger must travel more than 20 pixels horizontally; a leftward swipe
					// calls ChangeBall("left") and a rightward one ChangeBall("right").
					if(endTouchPosition.x + 20.0f < startTouchPosition.x) { ChangeBall("left"); } 
					if(endTouchPosition.x > startTouchPosition.x + 20.0f) { ChangeBall("right"); } 
				}
			}
		}
	}

	/// <summary>
	/// "right" steps to the previous id and "left" to the next, wrapping at both ends; with
	/// ballLength 4, "left" from 4 gives 0. Any other string does nothing.
	/// </summary>
	public void ChangeBall(string pos)
	{
		if(pos == "right") { 
			getPos = nowBallId - 1;
			if(getPos < 0) { getPos = ballLength; }
			nowBallId = getPos;
			CallBallInfo(nowBallId);
			BallLeftRightCalc();
		}
		else if(pos == "left") { 
			getPos = nowBallId + 1;
			if(getPos > ballLength) { getPos = 0; }
			nowBallId = getPos;
			CallBallInfo(nowBallId);
			BallLeftRightCalc();
		}
	}

	/// <summary>
	/// Requirements of 0 are left out of the text. The button reads SELECT when the player's level
	/// and score both meet the ball's requirements and it is not the saved ball, SELECTED for the
	/// saved ball, and LOCKED otherwise.
	/// </summary>
	public void CallBallInfo(int ballId)
	{
		if(BallLevels[ballId] == 0) { levelText = string.Empty; }
		else { levelText = BallLevels[ballId].ToString() + " Level\n"; }

		if(BallScores[ballId] == 0) { scoreText = string.Empty; }
		else { scoreText = BallScores[ballId].ToString() + " Score\n"; }

		BallSelect.GetComponent<Renderer>().material = BallMaterials[ballId];
		BallLockedReqTText.text = levelText + scoreText;

		if(Prefs.GameLevel >= BallLevels[ballId] && Prefs.GameScore >= BallScores[ballId] && Prefs.GameSelectedBall != ballId) {
			BallSelectButtonText.text = "SELECT";
			LockedBall.SetActive(false);
			UnlockedBall.SetActive(true);
		}
		else if(Prefs.GameSelectedBall == ballId)
		{
			BallSelectButtonText.text = "SELECTED";
			LockedBall.SetActive(false);
			UnlockedBall.SetActive(true);
		}
		else {
			BallSelectButtonText.text = "LOCKED";
			LockedBall.SetActive(true);
			UnlockedBall.SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing for a locked or already selected ball; otherwise saves the id and recolours the
	/// Ball-tagged object in the scene, which must exist.
	/// </summary>
	public void SelectThisBall()
	{

		if(Prefs.GameLevel >= BallLevels[nowBallId] && Prefs.GameScore >= BallScores[nowBallId] && Prefs.GameSelectedBall != nowBallId) {
			guiManager.PlayFooterButton();
			Prefs.GameSelectedBall = nowBallId;
			BallSelectButtonText.text = "SELECTED";
			GameObject.FindGameObjectWithTag("Ball").GetComponent<Renderer>().material = BallMaterials[nowBallId];
		}
	}

	
}
