/*
 * Drives a main menu drawn with immediate-mode GUI on a 1280x800 reference layout. Start requests
 * ads through tagged objects, applies the saved sound setting and attaches the camera to the saved
 * car. Update handles the back key and advances the reward-button and popup flags, which OnGUI
 * then reads to decide what to draw. The static isEarnCount, raised by VideoAdd and cleared by
 * ResetCount, is shared by all instances and decides which reward button appears. QuitGame runs at
 * the end of OnGUI so its dialog is drawn over everything else.
 */
using System;
using UnityEngine;

[System.Serializable]
public class menuGUI_Control : MonoBehaviour
{

	public GameObject car_0;
	public GameObject car_1;
	public GameObject car_2;
	public GameObject car_3;
	public GameObject car_4;
	public GameObject car_5;
	public GameObject car_6;
	public GameObject car_7;
	public GameObject car_8;
	public GameObject car_9;
	public GameObject car_10;
    public GameObject car_11;

    public Texture quit_gui;
	public Texture tittle;
    public Texture AdMessage;
    public Texture AdMessageNOT;
    public GUIStyle PlayBtn;
	public GUIStyle moregames;
	public GUIStyle sound_ON;
	public GUIStyle sound_OFF;
	public GUIStyle help;
	public GUIStyle rate;
    public GUIStyle yes;
    public GUIStyle no;
    public GUIStyle earn_coins;
    public GUIStyle Hoverearn_coins;
    public Vector2 ratio;

	public GameObject cam;
	public GameObject carSelect;

	public bool isMenu;
	public bool isSelect;
    public bool isquit;
    public bool isEarnCoin;
    public bool en_hoverEarn_Coin;
    public bool en_adMessage;
    public bool en_adNot;

    /// <summary>
    /// Static, so the count is shared across instances and kept when the scene reloads;
    /// NonSerialized keeps it out of saved data.
    /// </summary>
    [NonSerialized]
    public static int isEarnCount;

    public float Reward;
    public float timeCheckNotTouch;
    public int timerCheck;
	public int x;
	public int y;

	// Use this for initialization
	public virtual void  Start (){
		// Sets normal time speed whatever value it had when this scene loaded.
		Time.timeScale = 1;

        GameObject.FindGameObjectWithTag ("Inter").SendMessage ("CallAdmobInter");
		GameObject.FindGameObjectWithTag ("Banner").SendMessage ("RequestBanner");

		// PlayerPrefs returns 0 for a missing key, so music plays on first launch; 1 means muted.
		if(PlayerPrefs.GetInt ("Sound_state") == 0)
		{
			audio.Play();
		}
		else 
		{
			audio.Stop();
		}

		myCar ();
	}
	
	// Update is called once per frame
	public virtual void  Update (){

        //Check BackPressed

        if (Input.GetKeyDown(KeyCode.Escape))
            isquit = true;

        //Check if add message OR No ads ==> Off

        if(isEarnCount == 0)
            isEarnCoin = true;
        
        // Counts 1 and 2 match neither check, so the flags keep their previous values and the
        // normal button stays visible until the third reward.
        if (isEarnCount >= 3)
        {
            isEarnCoin = false;
            en_hoverEarn_Coin = true;
        }
        

        if (en_adMessage || en_adNot)
        {
            // Unscaled time lets the popup still close after 2.5 seconds when timeScale is 0.
            timeCheckNotTouch += Time.unscaledDeltaTime;
            if (Input.GetMouseButtonDown(0))
            {
                timeCheckNotTouch = 0;
                en_adMessage = false;
                en_adNot = false;
            }
            else if (timeCheckNotTouch>2.5f)
            {
                timeCheckNotTouch = 0;
                en_adMessage = false;
                en_adNot = false;
            }
        }
    }

    public virtual void OnGUI()
    {
        // Scales the 1280x800 layout to the screen, e.g. 1920x1200 gives a factor of 1.5 on both
        // axes.
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / 1280f, Screen.height / 800f, 1));

        GUI.DrawTexture(new Rect (421, 100, 747, 350), tittle);

		// play btn

		if (GUI.Button (new Rect (623, 543, 339, 115), "", PlayBtn)) 
		{
            // The banner hides on any press, but the scene loads only while the quit dialog is
            // closed.
            GameObject.FindGameObjectWithTag ("Banner").SendMessage ("HideBanner");

            // start game when carline condition is Not for Quit
            if (!isquit)
            {
                Application.LoadLevel("game_carSelection");
            }
		}

		//more games
		if (GUI.Button (new Rect (585, 643, 414, 115), "", moregames)) 
		{
			Application.OpenURL("https://play.google.com/store/search?q=bluefin%20labs&hl=en");
		}

		//sound
		
		if (PlayerPrefs.GetInt ("Sound_state") == 0) 
		{
			// Only states 0 and 1 draw a sound button; each press flips the saved state and the
			// music together, e.g. 0 becomes 1 and playback stops.
			if (GUI.Button (new Rect (28, 349, 104, 102), "", sound_ON)) 
			{
				PlayerPrefs.SetInt("Sound_state", 1);
				audio.Stop();
			}
		}
		else if (PlayerPrefs.GetInt ("Sound_state") == 1) 
		{
			if (GUI.Button (new Rect (28, 349, 104, 102), "", sound_OFF)) 
			{
				PlayerPrefs.SetInt("Sound_state", 0);
				audio.Play();
			}
		}

		//rate
		if (GUI.Button (new Rect (28, 480, 104, 102), "", rate)) 
		{
			Application.OpenURL("market://details?id=bluefinlabs.highway.traffic.racer.extreme");
		}

//---------Earn Coins Logic---------//
        if (isEarnCoin)
        {
            if (GUI.Button(new Rect(10, 638, 431, 134), "", earn_coins))
            {
                // Update already hides this button at 3 or more, so this check passes for every
                // press that can reach it.
                if(isEarnCount <= 3)
                {
                    // Coins are granted only when VideoAdd runs, so the count saved here is the
                    // value before that increment.
                    GameObject.FindGameObjectWithTag("UrewardMenu").SendMessage("IncentiveADS");
                    PlayerPrefs.SetInt("IsEarned", isEarnCount);
                    Debug.Log("Earn_Count" + isEarnCount);
                    print("earn coins button pressed");
                                    
                }                
            }
        }

        else
        {
            if (en_hoverEarn_Coin)
            {
                if (GUI.Button(new Rect(10, 638, 431, 134), "", Hoverearn_coins))
                {
                    // Pressing the disabled-style button just shows the ad message popup, which
                    // Update dismisses.
                    en_adMessage = true;
                }
            }
        }

        if (en_adMessage)
        {
            GUI.DrawTexture(new Rect(293, 500, 908, 184), AdMessage);
        }

        if (en_adNot)
        {
            GUI.DrawTexture(new Rect(293, 500, 770, 176), AdMessageNOT);
        }

//---------Earn Coins Logic---------//


        //quit alert
        QuitGame();
	}

    /// <summary>
    /// Shows the not-available popup; Update clears it on a click or after 2.5 seconds.
    /// </summary>
    public virtual void AdNotAv()
    {
        en_adNot = true;
    }

    public virtual void VideoAdd()
    {
        // Adds 200 to the saved balance, e.g. 500 becomes 700, and counts one more reward toward
        // the limit of three.
        Reward = PlayerPrefs.GetInt("coin_count");
        Reward = Reward + 200f;
        PlayerPrefs.SetInt("coin_count", (int)Reward);
        isEarnCount = isEarnCount + 1;
    }

    /// <summary>
    /// Restores the normal reward button and zeroes both the static count and its saved copy.
    /// </summary>
    public virtual void ResetCount()
    {
        isEarnCount = 0;
        PlayerPrefs.SetInt("IsEarned", isEarnCount);
        isEarnCoin = true;
        en_hoverEarn_Coin = false;
        Debug.Log("CounterReset");
    }

    public virtual void QuitGame()
    {
        if (isquit)
        {
            GUI.DrawTexture(new Rect(0, 221, 1280, 359), quit_gui);

            if (GUI.Button(new Rect(298 , 422 , 285 , 97), "", yes))
            {
                Application.Quit();
            }

            if (GUI.Button(new Rect(698 , 422 , 285 , 97), "", no))
            {
                // Closing the dialog resets timeScale to 1 and lets the play button load the next
                // scene again.
                Time.timeScale = 1;
                isquit = false;
            }
        }
    }

    public virtual void myCar()
    {
        // Saved indexes map to fields out of order, e.g. 1 selects car_2 and 4 selects car_1.
        int carVal = PlayerPrefs.GetInt("Select_Car");

        if (carVal == 0)
            carSelect = car_0;

        else if (carVal == 1)
            carSelect = car_2;

        else if (carVal == 2)
            carSelect = car_3;

        else if (carVal == 3)
            carSelect = car_5;

        else if (carVal == 4)
            carSelect = car_1;

        else if (carVal == 5)
            carSelect = car_7;

        else if (carVal == 6)
            carSelect = car_6;

        else if (carVal == 7)
            carSelect = car_4;

        else if (carVal == 8)
            carSelect = car_8;

        else if (carVal == 9)
            carSelect = car_9;

        else if (carVal == 10)
            carSelect = car_10;

        else if (carVal == 11)
            carSelect = car_11;

        else
            print("");

        // Values outside 0–11 leave carSelect as whatever it held before, and that object is
        // activated and takes the camera.
        carSelect.SetActive(true);
        cam.transform.parent = carSelect.transform;
    }
}
