/*
 * Runs the level-complete screen. On start it stops music, logs analytics, asks GameController to
 * unlock the next level, and computes a reward from finish time and race position, saving stars
 * and adding the total to cash. Update then counts three labels up in turn: time score in steps of
 * 5, position reward in steps of 5, and the total in steps of 15, with a tick sound each step. The
 * isTimerCount, isLapsCount and isTotalCount flags form a three-stage sequence; each finished
 * stage resets TMC to 0 and starts the next, and the last one shows the button panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelCompleteUI : BaseUI
{
	public Text timer_lbl,lapPos_lbl,total_lbl;
	PlayerController playerController;
	private UIManager uiManager;
	public GameObject btnPanel;

	private bool isTimerCount,isLapsCount,isTotalCount;
	float timerCount;
	int TMC, positionReward, totalVal;
	public AudioSource audio;

	
	
	void  Start ()
	{
		// DontRequireReceiver means no error is raised if no script on the UIManager object has a
		// PlayerControlsOn method.
		FindObjectOfType<UIManager> ().SendMessage ("PlayerControlsOn", false, 
		                                            SendMessageOptions.DontRequireReceiver);

		Time.timeScale = 1f; 
		isTimerCount = true;
		if(!Constants.isMusicOn()){
			GetComponent<AudioSource>().Stop();
		}
		if(Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.StopMusic();
		}
		
		IntegrationManager.Instance.LogEventWithValue("LevelCompleteScreen SelectedSeason","Click","True",Singleton<GameController>.Instance.SelectedSeason);	
		playerController = FindObjectOfType<PlayerController>();
		// uiManager must be assigned before ScoreCalculation, because TimerScore reads its
		// timerCounter.
		uiManager = FindObjectOfType<UIManager>();
		Singleton<GameController>.Instance.CheckToUnlockNextLevel();
        ScoreCalculation();

		IntegrationManager.Instance.LogScreen("Level Complete Screen");
		if (!Constants.isMusicOn()) {
			audio.enabled=false;
		}
		
	}
	
	public void ContinueLevelPressed ()
	{
		Singleton<GameController>.Instance.LevelCompleteStatus = 1;
		Home();
	}
	
	private void ScoreCalculation (){
		positionReward = 0;
		// Positions outside 1 to 4 leave positionReward at 0 and save no stars.
		if(Const.position == 1) {
			positionReward = 500;
			UnlockStars(3);
			print("Player Position " + Const.position);
		}else if(Const.position == 2) {
			positionReward = 350;
			UnlockStars(2);
			print("Player Position " + Const.position);
		}else if(Const.position == 3) {
			positionReward = 200;
			UnlockStars(1);
			print("Player Position " + Const.position);
		}else if(Const.position == 4) {
			positionReward = 100;
			UnlockStars(1);
			print("Player Position " + Const.position);
		}
		
		// Example: a one-lap race with timerCounter under 100 in first place gives 200 + 500 =
		// 700. The largest possible sum is 400 + 500 = 900, well inside Int16 range.
		totalVal = Convert.ToInt16(TimerScore()+positionReward);
		Constants.SetTotalCash(totalVal);
		
	}
	
	void UnlockStars(int val){// unlock stars for level
		// Stars are stored per season and level under the key "season_level", and the stored count
		// only ever rises: a saved 2 stays 2 when a later run earns 1.
		if(PlayerPrefs.GetInt (Singleton<GameController>.Instance.SelectedSeason+"_"+Singleton<GameController>.Instance.SelectedLevel,0)<val 
		   || PlayerPrefs.GetInt (Singleton<GameController>.Instance.SelectedSeason+"_"+Singleton<GameController>.Instance.SelectedLevel,0)==0) {  
			PlayerPrefs.SetInt (Singleton<GameController>.Instance.SelectedSeason+"_"+Singleton<GameController>.Instance.SelectedLevel,val);
		}
	}
	
	// Update is called once per frame
	void Update () {
		timerCount+=Time.deltaTime;
		if(isTimerCount){ // timer Score
			// Almost any frame's deltaTime exceeds this threshold, so each stage in practice
			// advances one step per frame.
			if(timerCount>0.0001f){
				timerCount=0;
				TMC+=5;
				timer_lbl.text=TMC.ToString();
				// TMC is clamped so the label ends on the exact score even when a step of 5
				// overshoots it.
				if(TMC>=TimerScore()){
					TMC=TimerScore();
					timer_lbl.text=TMC.ToString();
					isTimerCount=false;
					TMC=0;
					isLapsCount=true;
				}
				if(Singleton<GameController>.Instance.soundController != null)
					Singleton<GameController>.Instance.soundController.ScoreCounterSound ();
			}
		}else if(isLapsCount){ // position Score
			if(timerCount>0.0001f){
				timerCount=0;
				TMC+=5;
				lapPos_lbl.text=TMC.ToString();
				if(TMC>=positionReward){
					TMC=positionReward;
					lapPos_lbl.text=TMC.ToString();
					TMC=0;
					isLapsCount=false;
					isTotalCount=true;
				}
				if(Singleton<GameController>.Instance.soundController != null)
					Singleton<GameController>.Instance.soundController.ScoreCounterSound ();
			}
		}else if(isTotalCount){// total Score
			if(timerCount>0.0001f){
				timerCount=0;
				TMC+=15;
				if(Singleton<GameController>.Instance.soundController != null)
					Singleton<GameController>.Instance.soundController.ScoreCounterSound ();
				total_lbl.text=TMC.ToString();
				if(TMC>=totalVal){
					TMC=totalVal;
					total_lbl.text=TMC.ToString();
					TMC=0;
					isTotalCount=false;
					btnPanel.SetActive(true);
					if(Singleton<GameController>.Instance.soundController != null)
						Singleton<GameController>.Instance.soundController.StopMusic ();
				}
				
			}
		}
	}
	
	/// <summary>
	/// The time bonus depends on the lap count. With 1 lap, timerCounter under 100 gives 200; with
	/// 2 laps, under 180 gives 300; with 3 or 4 laps, under 280 gives 400. Slower times give less,
	/// and any other lap count gives 100.
	/// </summary>
	private int TimerScore (){
		if(Const.NoOfLaps==1){
			if(uiManager.timerCounter<100)return 200;
			else return 100;
			
		}else if(Const.NoOfLaps==2){
			if(uiManager.timerCounter<180)return 300;
			else return 200;
		}else if(Const.NoOfLaps==3||Const.NoOfLaps==4){
			if(uiManager.timerCounter<280)return 400;
			else return 200;
		}
		return 100;
	}
}
