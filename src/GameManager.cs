/*
 * Holds game state shared between scenes in one lazily created object reached through
 * GameManager.Instance. It is a plain class, not a component, so its fields keep their values
 * across scene loads for the life of the process but are not saved; the shown scenes keep level
 * numbers and coins in PlayerPrefs. Controller and LevelManager read and write GameMood,
 * LevelCompleteDone, firsttime and crashed here.
 */
using UnityEngine;


public class GameManager
{
    /// <summary>
    /// Created on the first read of Instance and never replaced afterwards.
    /// </summary>
    private static GameManager instance;
    public Vector3 v_LastPosition = Vector3.zero;
    public Vector3 v_CurrentPosition = Vector3.zero;
	
    public bool b_FirstTimeGame;
    public bool b_IsFirstTime;
    public bool b_ratingDialogShown;

    #region DIRT TYRE
    //Dirt
    public bool b_OneDirtDone;
    public bool b_TwoDirtDone;
    public bool b_ThreeDirtDone;
    public bool b_FourDirtDone;
    public bool b_FiveDirtDone;
    public bool b_SixDirtDone;
    public bool b_DirstCompleted;

    //Tyre
    public bool b_SecondTyreDone;
    public bool b_ThirdTyreDone;
    public bool b_FirstTyreDone;
    public bool b_AllTyreDone;

    //Soap
    public bool b_SoapFirstPos;
    public bool b_SoapCompleted;
    public bool b_SoapUpdateStopper;

    //Water
    public bool b_WaterShowerDone;
    public bool b_WaterShowerFirst;
    public bool b_WaterCompleted;
    public bool b_TowelDone;
	

    //Towel
    public bool b_TowelCompleted;

    //Shiner
    public bool b_ShinerDone;
    public bool b_ShinerCompleted;

    public bool b_CrackFirstDone;
    public bool b_CrackSecondDone;
    public bool b_AllCrackDone;
    public bool b_ExitDialogEnable;

    public bool b_BtnEnabled;

    #endregion

    public int i_TruckNo = 1;
    public int i_TruckColorNo = 3;


    #region CUSTOMIZE PART VALUE
    public int i_SelectedSticker;
    public int i_SelectedAddon;
    public int i_SelectedLight;
    public int i_SelectedSmiley;
    public int i_SelectedBg;
    #endregion

    #region COUNTERS AND TARGET LIMITS
    public int count;
    public int count_Dig;
    public int count_Dumper;
    public int count_Roller;
    #endregion
	public int CarToSelect = 1;
	public int AnimToPlay = 1;
/// <summary>
/// 1 selects stunt mode and 2 selects race mode. LevelManager sets it when a level is picked, and
/// Controller reads it in Awake and Start.
/// </summary>
public int GameMood = 1;
	public int position =4;

	public int SelectedCar = 1;
	
	public int i_SelectedCar = 1;
    public int i_SelectedColor = 1;
    public int i_SelectedTyre = 1;
    public bool isCarrotEnabled;
    public string s_DialogObjectName = string.Empty;
    public bool b_IsTimeEnable;
    public GameObject HandObject;
    #region POSITION
    public float f_StickerX;
    public float f_StickerY;
    public float f_SmileyX;
    public float f_SmileyY;
    public float f_AddonX;
    public float f_AddonY;
    #endregion

    #region SOAP & SHOWER VALUES
    public float f_SoapDummyValue;
    public float f_ShowerDummyValue;
    public bool FadeProcess;
	/// <summary>
	/// While true, Controller's Update does not trigger time over. Controller.Start and the main
	/// menu's Start reset it to false.
	/// </summary>
	public bool LevelCompleteDone;
	public float time;
	public bool finish;
    #endregion
	public bool stop1=true;
	 public bool crashed; 
	public bool lvl10stop1=true;
	public float healthbar;
	/// <summary>
	/// Controller.Start sets this to true, and LevelManager.Awake initializes the ad interstitial
	/// only while it is true.
	/// </summary>
	public bool firsttime;
	public int stoneCount;
	public int Firecount;
	public bool herojoystick;

    /// <summary>
    /// Private, so the only instance comes from Instance.
    /// </summary>
    private GameManager()
    {
    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }

            return instance;
        }
    }
}
