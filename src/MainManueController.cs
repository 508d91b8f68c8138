/*
 * Runs the main menu. Start slides the logo, play and rate buttons into place and makes the play
 * button pulse, and holding Escape slides them away while the AfterExit panel slides in. Yes
 * quits, No reverses the exit tweens, Playgame loads build index 1 and rate hands off to
 * TsAdsManager.RateUs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainManueController : MonoBehaviour
{
    public GameObject logo;
    public GameObject Play;
    public GameObject rateus;
    public GameObject mainmanue;
    public GameObject AfterExit;
    // Start is called before the first frame update
    void Start()
    {
		GameManager.Instance.LevelCompleteDone=false;
        AudioListener.pause = false;
        iTween.MoveTo(logo, iTween.Hash("y", .9f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(Play, iTween.Hash("x", 2.5f, "y", -1.5f, "time", 2f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(rateus, iTween.Hash("y", -1.5f, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        // The ping-pong loop makes the play button pulse toward 1.1 scale with no set end.
        iTween.ScaleTo(Play, iTween.Hash("x", 1.1f, "y", 1.1f,"time",.5f,"easetype",iTween.EaseType .easeOutQuart, "loopType",iTween.LoopType.pingPong));
        
    }

    // Update is called once per frame
    void Update()
    {
         Screen.orientation =  ScreenOrientation.LandscapeLeft;

        // GetKey is true on every frame the key is held, so the exit tweens are started again on
        // each of those frames.
        if (Input.GetKey(KeyCode.Escape))
        {

           iTween.MoveTo(AfterExit, iTween.Hash("y", 18f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
            iTween.MoveTo(Play, iTween.Hash( "y", -4f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
            iTween.MoveTo(rateus, iTween.Hash( "y", -4f, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
            iTween.MoveTo(logo, iTween.Hash("y", 5f, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        }
    }
    public void Yes()
    {
        Application.Quit();
    }
    public void No()
    {
        // Moves AfterExit to y 24, past the 18 it reached on Escape, and returns the other items
        // to their Start positions.
        iTween.MoveTo(AfterExit, iTween.Hash("y", 24f, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(Play, iTween.Hash( "y", -1.5f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(rateus, iTween.Hash( "y", -1.5f, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(logo, iTween.Hash("y", .9f, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
    }
    public void Playgame()
    {
        Application.LoadLevel(1);
    }

    public void rate()
    {
        TsAdsManager.RateUs();
    }

}
