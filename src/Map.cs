/*
 * Builds each level as a random path of road tiles on an integer grid, spawns start, road and end
 * prefabs plus collectible crystals and the ball, and sets the level's time budget in Gui. Each
 * cell is one int (row times mapSize plus column), and placed cells are kept in mapRoads so every
 * new step can be checked against the path. The TryNew, Next, Retry and Continue entry points
 * share protectButtons and countineMapBool and schedule CreateMap, CrystalTitleGet and GoTimeStart
 * with Invoke delays; GoTimeStart later re-enables the buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GleyMobileAds;

public class Map : MonoBehaviour {

	GameManager gameManager;
	Gui guiManager;
	Color colorManager;

	int mapLength;
	int mapPos;
	int randomWay;
	int xPos;
	int zPos;
	public int collectCount;
	int instantiateCollectCount;
	int collectMax;
	int calcCollect;
	/// <summary>
	/// Grid width; a cell index is z-row times mapSize plus x-column, and 10000 squared
	/// (100,000,000) still fits in an int.
	/// </summary>
	int mapSize = 10000;

	float ballStartY = 0.66f;

	public Transform ballPrefab;
	public Transform collectPrefab;
	public Transform collectEffect;

	public Transform roadPrefab;
	public Transform startPrefab;
	public Transform endPrefab;

	Transform prefab;

	public Ball ballControl;
	public Transform getBall;

	public int createInt;

	/// <summary>
	/// Cell indices of every placed tile; CreateMap only adds to it and ClearMap empties it.
	/// </summary>
	List<int> mapRoads = new List<int>();
	/// <summary>
	/// Set when a map flow starts and cleared by falseButtons about one second later, so repeated
	/// taps in that window do nothing.
	/// </summary>
	bool protectButtons;

	float timeFactor = 1.2f;

	public bool countineMapBool;

	// Start
	void Start () {
		
		// Managers
		gameManager = FindObjectOfType<GameManager>();
		guiManager = GetComponent<Gui>();
		colorManager = GetComponent<Color>();
	}

	/// <summary>
	/// Callers run ClearMap first, because cells left in mapRoads would count as road when
	/// RandomControl checks new steps.
	/// </summary>
	public void CreateMap()
	{
		collectCount = 0;
		instantiateCollectCount = 0;
		collectMax = 0;
		xPos = 0;
		zPos = 0;

		createInt = CreateLength ();
		// CreateLength has just set collectMax to a third of the length, and every level band
		// gives at least 8 tiles, so collectMax is at least 2; for example 9 tiles give collectMax
		// 3 and calcCollect 3.
		calcCollect = createInt/collectMax;

		timeFactor = Random.Range (1.2f, 1.5f);

		// The time budget follows the road's length; for example 12 tiles at factor 1.3 gives
		// 15.6 seconds.
		guiManager.maxTime = createInt * timeFactor;
		guiManager.timeLeft = guiManager.maxTime;

		guiManager.levelText.text = Prefs.GameLevel.ToString();

		int state = 0;
		int lastInt = createInt - 1;
		// The path starts at 50,000,000 - 5,000 = 49,995,000, which is row 4999, column 5000, near
		// the grid centre and far from every edge.
		mapLength = mapSize * mapSize;
		mapPos = mapLength/2 - mapSize/2;

		for(int i = 0; i < createInt; i++)
		{
			if (i == 0)
			{
				mapRoads.Add (mapPos);
				InstantiateRoad (xPos, zPos, i);
			}
			else
			{
				// Index 0 is the start, the last index the end and everything between a road tile;
				// for example 9 tiles give one start, seven road tiles and one end.
				if (i > 0 && i != lastInt) { state = 1; } else if (i == lastInt) { state = 2; }
				GetRandomRoad (state);
			}
		}

		InstantiateBall ();
	}

	/// <summary>
	/// Resets the time for a retry on the current road, so createInt and the time budget follow
	/// the tiles on screen.
	/// </summary>
	public void RetryResetTime()
	{		
		createInt = mapRoads.Count;

		guiManager.maxTime = createInt * timeFactor;
		guiManager.timeLeft = guiManager.maxTime;

		guiManager.levelText.text = Prefs.GameLevel.ToString();
	}

	/// <summary>
	/// Index 0 steps one column left, 1 one row forward (+z) and 2 one column right; a candidate
	/// that RandomControl rejects is redrawn by calling itself again.
	/// </summary>
	void GetRandomRoad(int state) {
		randomWay = Random.Range (0, 3);

		// nextX and nextZ start from the current position, so only the axis of the chosen
		// direction changes.
		int nextPos = 0;
		int nextX = xPos;
		int nextZ = zPos;
		
		switch(randomWay)
		{
			case 0:
				nextPos = mapPos - 1; 
				nextX = xPos - 1;
				break;
			case 1:
				nextPos = mapPos + mapSize;
				nextZ = zPos + 1;
				break;
			case 2:
				nextPos = mapPos + 1; 
				nextX = xPos + 1;
				break;
			case 3: 
				nextPos = mapPos - mapSize; 
				nextZ = zPos - 1;
				break;
		}

		// The cell, the position and the new tile are committed only on acceptance; a rejected
		// candidate leaves all state unchanged.
		if(RandomControl (nextPos))
		{
			mapRoads.Add (nextPos);
			mapPos = nextPos;
			xPos = nextX;
			zPos = nextZ;
			InstantiateRoad (xPos, zPos, state);
		}
		else
		{
			GetRandomRoad (state);
		}
	}

	/// <summary>
	/// Counts how many of the candidate cell and its four neighbours are already road and accepts
	/// at most one. Since the current tile always neighbours the step, a candidate is rejected if
	/// it is already road or touches any other tile. Example: after P and P+1, the candidate
	/// P+1+mapSize only touches P+1 (count 1, accepted), while stepping back to P counts P itself
	/// and P+1 (count 2, rejected).
	/// </summary>
	public bool RandomControl(int pos) {
		int number = 0;
		int posFirst = pos - 1;
		int posSecond = pos + mapSize;
		int posThird = pos + 1;
		int posFourth = pos - mapSize;

		if(mapRoads.Contains (pos)) { number += 1; }
		if(mapRoads.Contains (posFirst)) { number += 1; }
		if(mapRoads.Contains (posSecond)) { number += 1; }
		if(mapRoads.Contains (posThird)) { number += 1; }
		if(mapRoads.Contains (posFourth)) { number += 1; }

		if(number > 1) {return false;}
		else {return true; }
	}

	/// <summary>
	/// Bands are tested in order, so when a level matches two bands the later one wins; for example
	/// level 10 draws from 10..12 and level 35 from 16..21. Random.Range with int bounds excludes
	/// the maximum, so level 50 draws 23..29 tiles, and 27 tiles end with collectMax 9.
	/// </summary>
	public int CreateLength()
	{
		int lev = Prefs.GameLevel;
		int cal = 0;
		if(lev <= 10) { cal = Random.Range(8, 10); } 
		collectMax = 4;

		if(lev < 20 && lev >= 10) { cal = Random.Range (10, 13); }
		collectMax = 4;

		if(lev < 40 && lev >= 20) { cal = Random.Range (13, 16); }
		collectMax = 6;

		if(lev < 40 && lev >= 30) { cal = Random.Range (16, 22); }
		collectMax = 8;

		if(lev < 60 && lev >= 40) { cal = Random.Range (23, 30); } 
		collectMax = 10;

		if(lev < 80 && lev >= 60) { cal = Random.Range (32, 44); } 
		collectMax = 15;

		if(lev < 120 && lev >= 80) { cal = Random.Range (45, 60); } 
		collectMax = 20;

		if(lev < 160 && lev >= 120) { cal = Random.Range (62, 70); } 
		collectMax = 24;

		if(lev < 220 && lev >= 160) { cal = Random.Range (72, 80); } 
		collectMax = 30;

		if(lev < 280 && lev >= 220) { cal = Random.Range (81, 84); } 
		collectMax = 32;

		if(lev < 340 && lev >= 280) { cal = Random.Range (85, 91); } 
		collectMax = 36;

		if(lev < 400 && lev >= 340) { cal = Random.Range (100, 110); } 
		collectMax = 38;

		if(lev >= 400) { cal = Random.Range (112, 140); } 

		collectMax = cal / 3;
		return cal;
	}

	/// <summary>
	/// Up to level 80 the value is 3; above it, a tenth of a freshly drawn road length, capped at
	/// 10. For example level 100 draws 45..59 tiles and gets 4 or 5, while level 400 draws 112..139
	/// and gets 11..13 before the cap.
	/// </summary>
	public void TimerEndCalc()
	{
		if(Prefs.GameLevel > 80) { guiManager.calcTimerEfc = CreateLength() / 10; }
		else { guiManager.calcTimerEfc = 3; }

		if(guiManager.calcTimerEfc > 10) { guiManager.calcTimerEfc = 10; }
	}

	public void NewMap()
	{
		guiManager.textAddScore.text = "0";
		ClearMap();
		// Unity removes destroyed objects at the end of the frame, so CreateMap runs 0.1 s later,
		// after the objects ClearMap destroyed are gone.
		Invoke("CreateMap", 0.1f);

		TimerEndCalc();
	}

	/// <summary>
	/// Builds a fresh road after a failed run: theme reset, new map after 0.1 s, crystal title at
	/// 0.4 s and timer at 1 s, which also re-enables the buttons.
	/// </summary>
	public void TryNewMap()
	{
		if(!protectButtons)
		{
			ClearEffects();
			colorManager.ChangeThemeColor(false);
			gameManager.playGame = true;
			protectButtons = true;

			guiManager.PlayRetryAudio();

			guiManager.continueActiveButton.SetActive(false);

			guiManager.textAddScore.text = "0";
			guiManager.leftTimeText.text = string.Empty;

			ClearMap();
			Invoke("CreateMap", 0.1f);
			Invoke("GoTimeStart", 1f);

			Invoke("CrystalTitleGet", 0.4f);

			ResetContinueOption();
		}
	}

	/// <summary>
	/// Same sequence as TryNewMap for the next level, and also removes the Confetti-tagged object.
	/// </summary>
	public void NextMap()
	{
		if(!protectButtons)
		{
			ClearEffects();
			colorManager.ChangeThemeColor(false);
			gameManager.playGame = true;
			protectButtons = true;

			guiManager.PlayButtonAudio();

			guiManager.continueActiveButton.SetActive(false);

			guiManager.textAddScore.text = "0";
			guiManager.leftTimeText.text = string.Empty;

			ClearMap();
			Invoke("CreateMap", 0.1f);

			guiManager.timeBarLeft.fillAmount = guiManager.maxTime;
			guiManager.timeBarRight.fillAmount = guiManager.maxTime;

			Invoke("GoTimeStart", 1f);

			Invoke("CrystalTitleGet", 0.4f);

			ResetContinueOption();

			Destroy (GameObject.FindGameObjectWithTag ("Confetti"));
		}
	}

	/// <summary>
	/// Replays the same road: the ball returns to the origin tile instead of the map being rebuilt,
	/// so mapRoads still holds the path and RetryResetTime takes the time budget from its count.
	/// Needs a Ball-tagged object that has a Ball component.
	/// </summary>
	public void RetryMap()
	{
		if(!protectButtons)
		{
			gameManager.playGame = true;
			protectButtons = true;

			guiManager.PlayRetryAudio();

			guiManager.continueActiveButton.SetActive(false);

			guiManager.leftTimeText.text = string.Empty;

			ballControl = GameObject.FindGameObjectWithTag ("Ball").GetComponent<Ball> ();
			getBall = GameObject.FindGameObjectWithTag ("Ball").transform;
			getBall.position = new Vector3(0f, ballControl.ballStartPosY, 0f);

			ballControl.lastRoadPosX = 0f;
			ballControl.lastRoadPosZ = 0f;

			RetryResetTime();

			Invoke("GoTimeStart", 1f);

			Invoke("CrystalTitleGet", 0.4f);

			ResetContinueOption();
		}
	}

	/// <summary>
	/// Resumes the current run without touching the map or the timer values, once per attempt until
	/// ResetContinueOption clears countineMapBool.
	/// </summary>
	public void CountineMap()
	{
		if(!countineMapBool)
		{
			gameManager.playGame = true;

			guiManager.PlayFooterButton();

			guiManager.continueActiveButton.SetActive(false);
			Invoke("GoTimeStart", 1f);

			countineMapBool = true;
		}
	}

	/// <summary>
	/// Shows the crystal title only when the current road has at least one crystal.
	/// </summary>
	public void CrystalTitleGet()
	{
		if(guiManager.totalCollect != 0) { guiManager.CallCrystalTitle(); }
	}

	/// <summary>
	/// Starts the countdown: recomputes calcTimerEfc, sets timeStart, hides the new-level banner,
	/// plays the timer and footer animations, and through falseButtons hides the next and retry
	/// areas and releases protectButtons.
	/// </summary>
	public void GoTimeStart()
	{	
		TimerEndCalc();

		guiManager.timeStart = true;

		guiManager.newLevelUnlocked.SetActive(false);

		guiManager.deathTimeControl = false;

		guiManager.timeAnimator.Play("TimeIcon");

		guiManager.GameFooterAnim(1);

		falseButtons();

		guiManager.timerEffect = false;
	}

	public void falseButtons()
	{
		guiManager.gameNextAreaObj.SetActive(false);
		guiManager.gameRetryAreaObj.SetActive(false);

		protectButtons = false;
	}

	/// <summary>
	/// Clears the pass and continue state so a new attempt can use continue once again.
	/// </summary>
	public void ResetContinueOption()
	{
		guiManager.passTimeEnable = false;
		guiManager.continueEnable = false;

		guiManager.passCount = 0;

		countineMapBool = false;
	}

	// Instantiates
	void InstantiateRoad(int x, int z, int state)
	{
		// State 0 gives the start prefab, 1 a road tile and 2 the end prefab; only road tiles can
		// carry a crystal.
		switch(state)
		{
		case 0: { prefab = startPrefab; }
			break;
		case 1: { prefab = roadPrefab; }
			break;
		case 2: { prefab = endPrefab; }
			break;
		}

		Instantiate(prefab, new Vector3(x, 0f, z), Quaternion.identity);

		if(state == 1) { InstantiateCollect (x, z); }
	}

	void InstantiateBall()
	{
		Instantiate(ballPrefab, new Vector3(0f, ballStartY, 0f), Quaternion.identity);
	}

	/// <summary>
	/// Called once per road tile. It places a crystal with a one-in-three chance and also forces
	/// one on the calcCollect-th and the twice-calcCollect-th road tile, never going past
	/// collectMax; with calcCollect 3 the 3rd and 6th road tiles get one if the cap allows. The
	/// crystal is offset up to 0.4 within its tile.
	/// </summary>
	void InstantiateCollect(int x, int z)
	{
		instantiateCollectCount += 1;

		float xCol = x + Random.Range(0f, 0.4f);
		float zCol = z + Random.Range(0f, 0.4f);

		int randCol = Random.Range (0, 3);
		if(randCol == 1 && collectCount < collectMax)
				{
					Instantiate(collectPrefab, new Vector3(xCol, 0.75f, zCol), Quaternion.identity);
					collectCount += 1;
				}
		else if(collectCount < collectMax && instantiateCollectCount == calcCollect)
				{
					Instantiate(collectPrefab, new Vector3(xCol, 0.75f, zCol), Quaternion.identity);
					collectCount += 1;
				}
		else if(collectCount < collectMax && instantiateCollectCount == (calcCollect * 2))
				{
					Instantiate(collectPrefab, new Vector3(xCol, 0.75f, zCol), Quaternion.identity);
					collectCount += 1;
				}

		// totalCollect follows the running count, so once the map is built it equals the number of
		// crystals placed.
		guiManager.totalCollect = collectCount;
	}
		
	/// <summary>
	/// Removes tiles, crystals, effects, ball and shadow by tag and empties mapRoads so the next
	/// CreateMap starts on an empty grid.
	/// </summary>
	public void ClearMap()
	{
		mapRoads.Clear();

		foreach(GameObject ClearRoadObj in GameObject.FindGameObjectsWithTag("Road")) { Destroy(ClearRoadObj); }
		foreach(GameObject ClearCollectObj in GameObject.FindGameObjectsWithTag("Collect")) { Destroy(ClearCollectObj); }
		foreach(GameObject ClearEffectObj in GameObject.FindGameObjectsWithTag("CollectEffect")) { Destroy(ClearEffectObj); }

		Destroy(GameObject.FindGameObjectWithTag("Ball"));
		Destroy(GameObject.FindGameObjectWithTag("Shadow"));
	}

	void ClearEffects()
	{
		foreach(GameObject ClearEffectObj in GameObject.FindGameObjectsWithTag("CollectEffect")) { Destroy(ClearEffectObj); }
	}

}
