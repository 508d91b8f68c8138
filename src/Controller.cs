/*
 * Runs one gameplay scene for the mode in GameManager.Instance.GameMood, where 1 is stunt and 2 is
 * race. Awake turns on that mode's UI. Start resets shared flags and time scale and picks the map.
 * Update shows coins and the countdown, and ends the run when time runs out unless
 * LevelCompleteDone is set. Pause and time over both freeze play with Time.timeScale 0 and pause
 * audio, and each scene-changing button first sets timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Controller : MonoBehaviour
{  
 
   
    public GameObject[] Levels;
    public GameObject[] RLevels;
    public GameObject PausPopUp;
    public GameObject rccCanves;
    public GameObject TimeOver;
    public GameObject TimeAndPause;
    public GameObject RaceMood ;
    public GameObject StuntMood ;
	public GameObject respawnbtn ;
	public GameObject respawnbtn2;
    public GameObject position;
    public GameObject timer;
    public tk2dTextMesh time;
    public tk2dTextMesh coinstext;
    /// <summary>
    /// Set once the time-over ad has been requested, so Update asks only once per scene load even
    /// though it enters the time-over branch on every later frame.
    /// </summary>
    private bool addrun;
  /// <summary>
  /// Seconds left. Race mode keeps the 300 default, and the same countdown and time over apply
  /// there.
  /// </summary>
  private float count = 300f;
  
   private int coins;

    void Awake()
    {
        if (GameManager.Instance.GameMood == 1)
        {
            StuntMood.SetActive(true);
			respawnbtn.SetActive(true);
			timer.SetActive(true);
        }
        if (GameManager.Instance.GameMood == 2)
        {
            RaceMood.SetActive(true);
			respawnbtn2.SetActive(true);
          position.SetActive(true);
        }
    }
   
    void Start()
    {
		// Clears flags left over from a previous run, because GameManager keeps its values across
		// scene loads.
		GameManager.Instance.LevelCompleteDone=false;
		 GameManager.Instance.firsttime = true;
        AudioListener.pause = false;
		GameManager.Instance.crashed=false;
        // Pause, time over or an earlier scene may have left time frozen.
        Time.timeScale = 1;
        // Only the mode being played picks its map. In stunt, levels 1 to 8 each choose a map and a
        // time limit in seconds. Any other value keeps the 300 s default with no map shown.
        if (GameManager.Instance.GameMood == 1)
        {
        if (PlayerPrefs.GetInt("level") == 1)
        {
            Levels[0].SetActive(true);
           count = 150f ;
        }
        else if (PlayerPrefs.GetInt("level") == 2)
        {
            Levels[1].SetActive(true);
            count = 150f ;
        }
        else if (PlayerPrefs.GetInt("level") == 3)
        {
            Levels[2].SetActive(true);
            count = 130f ;
        }
        else if (PlayerPrefs.GetInt("level") == 4)
        {
            Levels[3].SetActive(true);
            count = 120f ;
        }
		 else if (PlayerPrefs.GetInt("level") == 5)
        {
            Levels[4].SetActive(true);
            count = 140f ;
        }
		 else if (PlayerPrefs.GetInt("level") == 6)
        {
            Levels[5].SetActive(true);
            count = 130f ;
        }
		 else if (PlayerPrefs.GetInt("level") == 7)
        {
            Levels[6].SetActive(true);
            count = 110f ;
        }
		 else if (PlayerPrefs.GetInt("level") == 8)
        {
            Levels[7].SetActive(true);
            count = 150f ;
        }
        }
        // In race, Rlevel picks the map and does not change count.
        if (GameManager.Instance.GameMood == 2)
        {
        if (PlayerPrefs.GetInt("Rlevel") == 1)
        {
            RLevels[0].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Rlevel") == 2)
        {
            RLevels[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Rlevel") == 3)
        {
            RLevels[2].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Rlevel") == 4)
        {
            RLevels[3].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Rlevel") == 5)
        {
            RLevels[4].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Rlevel") == 6)
        {
            RLevels[5].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Rlevel") == 7)
        {
            RLevels[6].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Rlevel") == 8)
        {
            RLevels[7].SetActive(true);
        }
        }
		TsAdsManager.HideAdmob();
        TsAdsManager.InitializeAdmobInterstitial();
		
		
    }
 
    void Update()
    {
		   
        Screen.orientation = ScreenOrientation.LandscapeLeft;
       coins = PlayerPrefs.GetInt("coins");
      coinstext.text = string.Format("{0}", coins);
        // Time.deltaTime is 0 while timeScale is 0, so the countdown halts once the game is paused
        // or timed out.
        count -= Time.deltaTime;
        // Example: count 150 shows 02:30, and count 75.6 shows 01:15.
        float minutes = Mathf.FloorToInt(count / 60);
        float seconds = Mathf.FloorToInt(count % 60);

        time.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		// Fires below one second, when the display already reads 00:00.
		if(count<1 && !GameManager.Instance.LevelCompleteDone)
        { 
            Time.timeScale = 0;
            TimeOver.SetActive(true);
            TimeAndPause.SetActive(false);
			rccCanves.SetActive(false);
			
			 AudioListener.pause = true;
			   if(!addrun)
				{
                    TsAdsManager.ShowUnityAd();
					addrun = true;
				}
        }
		
    }
    public void RePlay()
    {
        Time.timeScale = 1;
        Application.LoadLevel(2);

    }
    public void Pause()
    {
        
		TimeAndPause.SetActive(false);
		 AudioListener.pause = true;
        PausPopUp.SetActive(true);
        rccCanves.SetActive(false);
        Time.timeScale = 0;

    }
    public void Resume()
    {
        Time.timeScale = 1;
		 AudioListener.pause = false;
        PausPopUp.SetActive(false);
        rccCanves.SetActive(true);
        TimeAndPause.SetActive(true);
      
    }
    public void Menu()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);

        TsAdsManager.VisibleAdmob();
		 TsAdsManager.ShowAdmobInterstitial();
    }
    public void NextLevel()
    {
        Time.timeScale = 1;
        // Both keys advance whatever the mode. Scene 2 reloads with this Controller, which reads
        // the key for the current GameMood.
        PlayerPrefs.SetInt("level",PlayerPrefs.GetInt("level")+1);
        PlayerPrefs.SetInt("Rlevel", PlayerPrefs.GetInt("Rlevel")+1);
        Application.LoadLevel(2);
        TsAdsManager.VisibleAdmob();
    }
}
