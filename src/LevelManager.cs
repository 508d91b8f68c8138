/*
 * Drives the level select scene: choosing a mode, unlocking level buttons for stunt and race,
 * highlighting the chosen level and loading the gameplay scene behind a progress bar. RaceMood or
 * Stuntmood marks a mode and SelectMood opens its panel. LevelPlay or RLevelPlay then stores the
 * level and GameMood. Finally Select or RSelect loads scene 2 asynchronously while Update fills
 * the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; 

public class LevelManager : MonoBehaviour
{   
    public GameObject[] LevelLockImages;
    public GameObject[] Levels;
    public GameObject[] rings;
   public GameObject[] racelock;
    public GameObject[] RLevels;
   public GameObject[] Rrings;
    public GameObject loadingpanel;
    public GameObject fill;
   public GameObject canvas;
    public GameObject Moods;
    public GameObject Racemood;
    public GameObject StuntMood;
    public GameObject Rbtn;
    public GameObject Sbtn;
	public GameObject CSelection;
    /// <summary>
    /// Handle of the async scene load. Update reads it only after loadingbar is set, so it stays
    /// unread until Select or RSelect runs.
    /// </summary>
    public AsyncOperation redbar;
    bool loadingbar;
   int LevelNumber;
  int LevelUnlocked;
    int racelevel;
    int raceunlock;
   bool race;
   bool stunt;
    bool Selectlevel;
    bool RSelectlevel;
    

    void Awake()
    {
		if(GameManager.Instance.firsttime)
		{
      
        TsAdsManager.InitializeAdmobInterstitial();
		}
    }
    
    void Start()
    {
        Selectlevel = false;

        Time.timeScale = 1;
        AudioListener.pause = false;
		
      // The default of 1 keeps the first stunt level open on a fresh install, and writing it back
      // makes the key exist. The count must not exceed the lengths of LevelLockImages and Levels,
      // or the loop indexes past them.
      LevelUnlocked=PlayerPrefs.GetInt("levelunlock",1);
        PlayerPrefs.SetInt("levelunlock", LevelUnlocked);
        print(PlayerPrefs.GetInt("levelunlock"));
     

        //For Stunt Mode

        for (int i = 0; i < LevelUnlocked; i++)
        {
            LevelLockImages[i].SetActive(false);
            Levels[i].GetComponent<Button>().enabled = true; 
        }



		// Same scheme for race mode, bounded by racelock and RLevels.
		raceunlock=PlayerPrefs.GetInt("raceunlock",1);
		 PlayerPrefs.SetInt("raceunlock", raceunlock);

		 //For Race Mode
        for (int j = 0; j < raceunlock; j++)
        {
            racelock[j].SetActive(false);
            RLevels[j].GetComponent<Button>().enabled = true;
        }
        
       
    }
    void Update()
    {
        if (loadingbar)
        {
            print("isOK");
            if (redbar.isDone)
            {
                // Shows the bar full once loading has ended.
                fill.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0, 1f, 1f);
            }
            else
            {
                // The clip width follows load progress, so a progress of 0.45 reveals 45% of the
                // bar.
                fill.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0, redbar.progress, 1f);
            }
        }
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
    #region RaceStunt
    public void RaceMood()
    {
        race = true;
        stunt = false;
        // Scales the chosen mode's button to 0.8 and the other to 0.7 to mark the choice.
        Rbtn.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Sbtn.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);       
    }
    public void Stuntmood()
    {
        stunt = true;
        race = false;
        Sbtn.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Rbtn.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);       
    }
    public void SelectMood()
    {
        // Nothing opens until RaceMood or Stuntmood has been called. The last one called wins,
        // because each clears the other's flag.
        if (race)
        {
            Racemood.SetActive(true);
            Moods.SetActive(false);
        }
        if (stunt)
        {
            StuntMood.SetActive(true);
            Moods.SetActive(false);
        }
    }
    public void Home()
    {
            Application.LoadLevel(0);
    }
   public void Back()
    {
        StuntMood.SetActive(false);
        Racemood.SetActive(false);
        Moods.SetActive(true);
    }
    public void BackToSelection ()
    {
		canvas.SetActive(false);
		CSelection.SetActive(true);
    }
    #endregion
    #region PlayLevel
   /// <summary>
   /// level is 1-based, so rings[level - 1] is the ring for that level. All rings are hidden
   /// first so only one shows.
   /// </summary>
   public void LevelPlay( int level)
    {
        PlayerPrefs.SetInt("level",level);
        print(PlayerPrefs.GetInt("level"));
         print("StuntLevel");
		 for(int i=0;i< rings.Length;i++)
         {
           rings[i].SetActive(false);
         }
         rings[level-1].SetActive(true);
        Selectlevel = true;
        GameManager.Instance.GameMood = 1;
    }

   /// <summary>
   /// Race counterpart of LevelPlay: stores Rlevel, shows only Rrings[level - 1] and sets GameMood
   /// to 2 for Controller.
   /// </summary>
   public void RLevelPlay(int level)
    {
        PlayerPrefs.SetInt("Rlevel", level);
        print(PlayerPrefs.GetInt("Rlevel"));
        print("racelevel");
         for(int i=0;i< Rrings.Length;i++)
         {
           Rrings[i].SetActive(false);
         }
         Rrings[level-1].SetActive(true);
        RSelectlevel = true;
        GameManager.Instance.GameMood = 2;
    }
	public void Select()
{
// Does nothing until a stunt level has been picked with LevelPlay. RSelect likewise waits for
// RLevelPlay.
if(Selectlevel)
{
	 canvas.SetActive(false);
       loadingpanel.SetActive(true);
       loadingbar = true;
        redbar = Application.LoadLevelAsync(2);
		TsAdsManager.ShowAdmobInterstitial();
}
}
public void RSelect()
{
if (RSelectlevel)
{
 canvas.SetActive(false);
        loadingpanel.SetActive(true);
        loadingbar = true;
        redbar = Application.LoadLevelAsync(2);
		TsAdsManager.ShowAdmobInterstitial();
}
}
#endregion
}
