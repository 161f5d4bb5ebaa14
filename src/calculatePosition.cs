using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared static race state. GameSceneController writes the laps and opponents, and this script
/// writes the player's 1-based position, which LevelCompleteUI scores.
/// </summary>
public static class Const
{
	public static Vector3 positionCar;
	public static int position;
    public static int NoOfLaps = 3;
    public static int NoOfOpponents = 3;
}

public class calculatePosition : MonoBehaviour {
		
	private int[] position;								
	public GameObject[] totalAICars;               //array of all cars including 4 AI and player say 5 in number
	public GameObject[] cams;	   					 // array of camera connected to game
	public GameObject[] AIcars;	   					 // array of AI cars that have to be positioned
	public GameObject[] playerCars;					 // array of player cars                                
	private float[] camsDistance;	   					// array of distances of cameras from starting point of game

	private int[] AICarsAssignedCameras;				//camera assigned or facing to particular cars
	private int[] CarsLaps;							//laps count of cars
	private float[] CarsDistance;					//total distance of cars, it is combined of
	//1. car's last lap camera distance i.e. camsDistance[lapCamValue-1]
	//2. car laps * lapsDistance i.e. CarsLaps[i]*lapDistance
	//3. car's current sub lap distance i.e. Vector3.Distance(cams[AICarsAssignedCameras[current]].transform.position,AIcars[current].transform.position);
	
	

	private float CarsMinimumDistance;				//checks reverse motion of shortest car
	private float totalLapDistance;
	public Text positionLabel;						// position text
	public Text lapsLabel;						// position text
	public Text wrongWay;						// wrong way text
	public Text gameOverHealthLabel;						// game over text

	private float[] distanceFromCamera1Old;			//present camera's distance from car at particular car
	private float[] distanceFromCamera2Old;			//next camera's distance from car at particular car
	private float[] distanceFromCamera1new;			//present camera's distance from car after running one iteration
	private float[] distanceFromCamera2new;			//next camera's distance from car after running one iteration
	private float lapDistance;						//temporary variable
	private bool decreaseTimeScale;					//checks whether to increase or decrease time scale
	private int Damage;								//damage that player have taken
	private string GameOverReason;					//reason for game over

	private int totalLaps;							//Total laps that needs to be traveled
	private bool gameOver;							//whether gameover happened or not
	private bool gamestart=false;						//Game Controller
	private float timeTillGameStart;				//checks wrong way validation
	
	public GameObject startGameButton;				//Start game button
	private bool wrongWayActivate = false;				//Wrong way validation
	public GameObject resetCar;						//if user clicks on respawn car then reset AI cars
	
	
	private GameObject raceOverPanel;
	private GameObject gameOverUI;// game over 
	
	private bool ButtonTriggered = false;			// Checks whether start race button pressed or not
	public GameObject wrongWayImg;					// wrong way image
	public GameObject[] counterSprites;				

	/// <summary>
	/// Covers every entry in AIcars, which after Start includes the player car at index 0.
	/// </summary>
	public void ActiveVehicles(bool val){
		for(int i=0;i<AIcars.Length;i++){
			AIcars[i].GetComponent<RCCCarControllerV2>().enabled = val;
		}
	}


	/// <summary>
	/// Only sets flags. Update then slows time to 0 and opens the matching panel.
	/// </summary>
	void GameOver(string reason){						// whe Game is stopped
		gameOver=true;
		GameOverReason = reason;
		decreaseTimeScale = true;
	}
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
		totalLaps =Const.NoOfLaps;
		gameOver=false;											//start the game
		decreaseTimeScale = false;								//which effect is time scale to be applied
		Damage=0;												// set initial damage to zero	
		lapDistance=1000f;										// set the default value of laps
		int tempCounter=0;
		positionLabel.text = "NA";
        // Slot 0 is the player, and opponents are taken from the end of totalAICars. Example: 5
        // cars and 2 opponents give [player, totalAICars[4], totalAICars[3]], and
        // totalAICars[0..2] are deactivated.
        AIcars = new GameObject[Const.NoOfOpponents + 1];
		AIcars[0] = playerCars[0];
		Const.positionCar = AIcars[0].transform.position;
        for (tempCounter = 0; tempCounter < Const.NoOfOpponents; tempCounter++)
		{
			AIcars[tempCounter+1] = totalAICars[totalAICars.Length-(tempCounter+1)];
		}

        for (tempCounter = 0; tempCounter < totalAICars.Length - (AIcars.Length-1); tempCounter++)
		{
			totalAICars[tempCounter].SetActive(false);
		}
		position = new int[AIcars.Length];					// position of all cars
		AICarsAssignedCameras = new int[AIcars.Length];		// assign cameras to AI cars
		CarsLaps = new int[AIcars.Length];					// counts total laps of cars
		camsDistance = new float[cams.Length];				// total distance travelled by camera
		camsDistance[0] = 0f;								// first camera distance 
		CarsDistance = new float[AIcars.Length];			// car cumulative distance travelled of each car
		distanceFromCamera1Old = new float[AICarsAssignedCameras.Length];
		distanceFromCamera2Old = new float[AICarsAssignedCameras.Length];
		distanceFromCamera1new = new float[AICarsAssignedCameras.Length];
		distanceFromCamera2new = new float[AICarsAssignedCameras.Length];
		for(tempCounter=0;tempCounter<AICarsAssignedCameras.Length;tempCounter++)
		{
			AICarsAssignedCameras[tempCounter] = 0;			// all cars are assigned first camera
			CarsLaps[tempCounter] = 0;						// all cars in 1st lap
			// All four distances start as the distance to camera 0.
			distanceFromCamera1Old[tempCounter] = Vector3.Distance(cams[AICarsAssignedCameras[tempCounter]].transform.position,AIcars[tempCounter].transform.position);
			distanceFromCamera2Old[tempCounter] = Vector3.Distance(cams[AICarsAssignedCameras[tempCounter]].transform.position,AIcars[tempCounter].transform.position);
			distanceFromCamera1new[tempCounter] = Vector3.Distance(cams[AICarsAssignedCameras[tempCounter]].transform.position,AIcars[tempCounter].transform.position);
			distanceFromCamera2new[tempCounter] = Vector3.Distance(cams[AICarsAssignedCameras[tempCounter]].transform.position,AIcars[tempCounter].transform.position);
		}
		
		// Lap length is 1,000,000 plus 1000 per camera gap, e.g. 5 cameras give 1,004,000. Because
		// within-lap progress never exceeds 1000 per gap, any extra lap always outranks progress
		// inside a lap.
		float AllCamsTotalDistance =1000000;
		
		for(tempCounter=0;tempCounter<cams.Length-1;tempCounter++){
			AllCamsTotalDistance+=lapDistance;
			// Each camera after the first is worth 1000, so a car at camera k scores 1000*k minus
			// its distance to that camera.
			camsDistance[tempCounter+1] = lapDistance;				// set the required distance for each lap
		}
		totalLapDistance = AllCamsTotalDistance;
		gamestart = true;
		timeTillGameStart = Time.realtimeSinceStartup;
		ButtonTriggered = false;
		CarsMinimumDistance = -5f;
		for(tempCounter=0;tempCounter<counterSprites.Length;tempCounter++){
			if(tempCounter==0)
				counterSprites[tempCounter].SetActive(true);
			else
				counterSprites[tempCounter].SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		if(gamestart){										// what the game starts
			positionLabel.text = "Pos : "+Const.position;	// initial position
			// Time.deltaTime is scaled, so the slowdown eases as time slows, and it snaps to 0
			// below 0.25. Clearing decreaseTimeScale makes each panel spawn once.
			if(decreaseTimeScale) {							// changes time scale for better understanding of expanding of health 
				Time.timeScale -= Time.deltaTime * 0.5f;	
				if(Time.timeScale < 0.25f){					// resetting time scale
					Time.timeScale = 0;
				}

				if(Time.timeScale == 0) {					// when the game gets over
					if(GameOverReason == "CarDamage") {		// when player vehicle get damaged
						// Both panels are parented under the object tagged "menuUI" and squeezed
						// to the same x scale.
						gameOverUI = (GameObject) Instantiate(Resources.Load("FinishPanel"));
						gameOverUI.transform.parent = GameObject.FindGameObjectWithTag("menuUI").transform;
						gameOverUI.transform.localScale = new Vector3(0.6024096f,1,1);				// finally calling the gameover function
						decreaseTimeScale = false;

					}else if(GameOverReason =="RaceOver"){		// when race gets over
						// Stores remaining health as 100 minus Damage.
						PlayerPrefs.SetInt("PlayerHealth", 100 - Damage);

						raceOverPanel = (GameObject) Instantiate(Resources.Load("GameFinishPanel"));
						raceOverPanel.transform.parent = GameObject.FindGameObjectWithTag("menuUI").transform;
						raceOverPanel.transform.localScale = new Vector3(0.6024096f,1,1);				// finally calling the race over function
						decreaseTimeScale = false;
						
					}
				}

			}
			if(!gameOver) {
				for(int tempCounter=0;tempCounter<CarsDistance.Length;tempCounter++){				// calculating distance		

					// Example with 5 cameras: lap 1, camera 3, 40 units away gives 1,004,000 +
					// 3000 - 40 = 1,006,960.
					CarsDistance[tempCounter] = (CarsLaps[tempCounter]*totalLapDistance)
						+ (camsDistance[AICarsAssignedCameras[tempCounter]]*AICarsAssignedCameras[tempCounter])
							- Vector3.Distance(cams[AICarsAssignedCameras[tempCounter]].transform.position,AIcars[tempCounter].transform.position);
					
					distanceFromCamera1new[tempCounter] = Vector3.Distance(cams[AICarsAssignedCameras[tempCounter]].transform.position,AIcars[tempCounter].transform.position);
					if(AICarsAssignedCameras[tempCounter] < cams.Length-1)
						distanceFromCamera2new[tempCounter] = Vector3.Distance(cams[AICarsAssignedCameras[tempCounter]+1].transform.position,AIcars[tempCounter].transform.position);
					else 
						distanceFromCamera2new[tempCounter] = Vector3.Distance(cams[0].transform.position,AIcars[tempCounter].transform.position);
					
					// A car moves to the next camera when it is leaving its current one, nearing
					// the next, and still within 150 units. Past the last camera it wraps to 0 and
					// counts a lap.
					if(distanceFromCamera1new[tempCounter] > distanceFromCamera1Old[tempCounter] && distanceFromCamera2new[tempCounter] < distanceFromCamera2Old[tempCounter]
					   && Vector3.Distance(cams[AICarsAssignedCameras[tempCounter]].transform.position,AIcars[tempCounter].transform.position) < 150f) {
						//move to next camera
						if(AICarsAssignedCameras[tempCounter] < cams.Length-1) {
							AICarsAssignedCameras[tempCounter]++;
						}else {												// if all the cameras are over move camera to the next camera prospective
							AICarsAssignedCameras[tempCounter] = 0;
							CarsLaps[tempCounter]++;
						}
					}

					distanceFromCamera2Old[tempCounter] = distanceFromCamera2new[tempCounter];
					distanceFromCamera1Old[tempCounter] = distanceFromCamera1new[tempCounter];
				}
				// The copy is sorted in descending order, so index 0 is the leader.
				float[] sortedCarDistances = new float[CarsDistance.Length];
				for(int tempCounter=0;tempCounter<sortedCarDistances.Length;tempCounter++) {
					sortedCarDistances[tempCounter] = CarsDistance[tempCounter];
				}
				
				for(int raceCarTempCounterI=0;raceCarTempCounterI<sortedCarDistances.Length-1;raceCarTempCounterI++){
					for(int raceCarTempCounterJ=raceCarTempCounterI+1;raceCarTempCounterJ<sortedCarDistances.Length;raceCarTempCounterJ++){
						if(sortedCarDistances[raceCarTempCounterI]<sortedCarDistances[raceCarTempCounterJ]){
							float temp=sortedCarDistances[raceCarTempCounterI];
							sortedCarDistances[raceCarTempCounterI] = sortedCarDistances[raceCarTempCounterJ];
							sortedCarDistances[raceCarTempCounterJ] = temp;
						}
					}
				}
				// position[rank] holds the car index. With equal distances, one car matches
				// several ranks.
				for(int raceCarTempCounterI=0;raceCarTempCounterI<sortedCarDistances.Length;raceCarTempCounterI++){				// sorting on the basis of distances travelled by the car
					for(int raceCarTempCounterJ=0;raceCarTempCounterJ<sortedCarDistances.Length;raceCarTempCounterJ++){
						if(CarsDistance[raceCarTempCounterI]==sortedCarDistances[raceCarTempCounterJ]){
							position[raceCarTempCounterJ] = raceCarTempCounterI;					// final result of sorting
							// Only car 0, the player, drives the wrong-way check, the race-over
							// check and the labels.
							if(raceCarTempCounterI==0){												// when array of car is at initial level	
								// A drop of more than 1 unit while active, with the "BRAKE" pref
								// not 1, shows the warning once 1 second has passed since the last
								// forward gain. A gain of more than 1 clears it and restarts that
								// second. Changes of 1 or less keep the reference distance.
								if(CarsMinimumDistance-CarsDistance[raceCarTempCounterI]>1	
								   && PlayerPrefs.GetInt("BRAKE")!=1 && wrongWayActivate){
									if(Time.realtimeSinceStartup-timeTillGameStart>1f) {			// checking whether car is travelling in wrong direction
										wrongWay.text = "WrongWay";
										wrongWayImg.SetActive(true);
									}
									CarsMinimumDistance = CarsDistance[raceCarTempCounterI];
								}else if(CarsMinimumDistance-CarsDistance[raceCarTempCounterI]<-1) {
									timeTillGameStart = Time.realtimeSinceStartup;
									wrongWay.text = string.Empty;
									wrongWayImg.SetActive(false);
									CarsMinimumDistance = CarsDistance[raceCarTempCounterI];
								}
								// The race ends when the player's lap count reaches totalLaps.
								if(CarsLaps[raceCarTempCounterI]>=totalLaps){
									GameOver("RaceOver");
								}
                                // Because of how position is filled, this assignment runs once for
                                // each rank whose sorted distance equals the player's.
                                Const.position = raceCarTempCounterJ + 1;
								// Shows laps done over totalLaps.
								lapsLabel.text=string.Empty+CarsLaps[0]+"/"+totalLaps;
							}
						}
					}
				}
				
			}
			
			// Uses real time, so the slowdown does not delay it. It waits 10 s after the last
			// timer reset from Start, gameStart or forward progress.
			if( wrongWayActivate == false && Time.realtimeSinceStartup-timeTillGameStart>10 ) {
				wrongWayActivate = true;
			}
		}
	}
	
	/// <summary>
	/// Only the first call resets the timer.
	/// </summary>
	void gameStart(){
		if(!ButtonTriggered){
			timeTillGameStart = Time.realtimeSinceStartup;
				ButtonTriggered = true;
		}
	}
	
}
