/*
 * Types a mission briefing for the current level into a tk2d text mesh, one character at a time,
 * with a sound. Start resets the counters and calls btnBook, which reads the level from
 * PlayerPrefs and restarts AutoType.
 */
using UnityEngine;
using System.Collections;

public class BookReadingScript : MonoBehaviour
{
    public tk2dTextMesh Storytext;
int levelNum;
	 int Counter;
	int Count;
    /// <summary>
    /// There is one briefing per level, indexed by level minus one, so the saved level must be 1 to
    /// 10.
    /// </summary>
    string[] lineTxt = new string[10] {
        "Forest is on Fire. Drive Fire Fighter Truck to Extinguish Fire." ,   
        "Drive Ambulance to Reach Destructed Area & Give CPR to injured.",
		"Steer 4x4 Hilux & Reach Blocked Road to Cut Tree.",
		"A sailor is in Fatal Condition. Drive Truck to Area, Take Boat from shore & Rescue him.",
		"Hurricane strikes & Area caught Fire, Take Firefighting Truck to Rescue Civilians and Take Truck Back.",
		"Tornado has Injured People. Take Helicopter & Save Survivors by Taking them to Hospital.",
		"Drive Hilux Truck to Hospital to Pick up Medicines & Supply them to 3 Locations.",
		"Hurricane has Caused a Ship to Capsize. Rescue the Civilians Onboard by Taking Rounds on Boat.",
		"Bridge has Fallen & People are Stuck on the other Side! Fly Helicopter to Save 4 people.",
		"Several Tornados have Destroyed Areas. Rescue Civilians by Driving Jeep to 4 Locations in Limited Time. "
	};

	
    // Start is called before the first frame update
    void Start()
    {    levelNum= 0 ;
	     Count=0 ;
	     Counter = 1 ;
	     btnBook();
    }
	
public void btnBook()
{  
	// This is the same "level" key that LevelManager.LevelPlay writes when a stunt level is
	// chosen.
	levelNum=PlayerPrefs.GetInt("level");
    print(levelNum+"levelNum");
  // Stops any typing already running and clears the text, so that a second call types the line
  // afresh rather than two sequences into the same text.
  StopAllCoroutines();
  Storytext.text = "";
        StartCoroutine(AutoType());
}


    /// <summary>
    /// Waits 1 s, starts this object's AudioSource, then appends one letter every 0.05 s, so a
    /// 60-character line finishes about 3 s after the delay. Start sets Counter to 1, so the typing
    /// branch runs.
    /// </summary>
    IEnumerator AutoType()
    {
		

        yield return new WaitForSeconds(1);
       gameObject.GetComponent<AudioSource>().Play();
        if (Counter==1)
        {	
			  foreach (char letter in lineTxt[levelNum-1].ToCharArray())
            {	
			   
			   Count = Count+1; 
				
            	Storytext.text += letter;
			   
                yield return new WaitForSeconds(0.05F);
            }
		
        }
		

    }
	
}
