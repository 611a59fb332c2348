/*
 * Drives the in-race overlay with Unity's immediate-mode GUI: a head-start shop before the race,
 * the HUD, the pause panel, the continue-by-video offer and the game-over panel. Other code and
 * the GUI buttons talk to it through public fields. The play_ and stop_ flags queue sounds, while
 * isHeadStart, isWatchVideo and isgameover choose which panel OnGUI draws. Update consumes the
 * sound flags each frame through PlaySound and then StopSound, and it runs the continue countdown
 * that OnGUI shows. Timers use unscaled time because pausing sets Time.timeScale to 0, and coin
 * purchases rewrite the coin_count PlayerPrefs key through Deduction.
 */
using UnityEngine;

public class gameplayGUI : MonoBehaviour {
    
	public GUIStyle RacePaddle;
	public GUIStyle BrakePaddle;
	public GUIStyle pause;
	public GUIStyle menu;
	public GUIStyle restart;
	public GUIStyle resume;
    public GUIStyle WatchVideo;
    public GUIStyle SuperBoost;
    public GUIStyle MegaBoost;
    public GUIStyle SuperShield;
    public GUIStyle MegaShield;
    public GUIStyle Play;
    public GUIStyle label_speed;
	public GUIStyle label_score;
    public GUIStyle label_overScore;
	public GUIStyle label_distance;
    public GUIStyle label_coins;
	public GUIStyle label_destroyed;
    public GUIStyle label_Time;

    public AudioClip gameOverSound;
    public bool en_GameOverSoundStop;
    public bool en_noVideoAd;
    /// <summary>
    /// Unscaled seconds the no-video message has been shown; after 2.5 s, or on a click, Update
    /// turns the message into a game over and resets this to 0.
    /// </summary>
    public float timeCheckNotTouch = 0;

    public GameObject sound_belt;
    public GameObject sound_rock;
    public GameObject sound_HiCrash;
    public GameObject sound_LoCrash;
    public GameObject sound_Coin;
    public GameObject sound_Boost_ON;
    public GameObject sound_Boost_OFF;
    public GameObject sound_Shield_ON;
    public GameObject sound_Shield_OFF;
    public GameObject sound_BoostPickup;
    public GameObject sound_ShieldPickup;
    public GameObject sound_engine;
    public GameObject sound_GameOver;
    public GameObject sound_ReadyToGo;
    public GameObject sound_ShowTime;

	public float display_speed;
	public float display_distance;
    public float PlayerScore;
    public float Collected_Coins;
	public float cars_destroyed;
    /// <summary>
    /// Continues used through the video offer; the offer is drawn only while this is below 2, and
    /// every game-over pass resets it to 0.
    /// </summary>
    public float watchCount;
    /// <summary>
    /// Unscaled seconds since the continue offer appeared; Update advances it while isEnable_Time
    /// is set, and OnGUI ends the offer once it passes 6.
    /// </summary>
    public float continueTime;
    /// <summary>
    /// Whole seconds left on the continue countdown, derived in Update from continueTime; for
    /// example, 2.4 s elapsed gives 3.
    /// </summary>
    public float displayTime;

    public bool ispause;
	public bool isgameover;
    /// <summary>
    /// Set in Start and cleared on the first game-over frame, so the ShowInter message is sent once
    /// per scene load.
    /// </summary>
    public bool isgameOverTemp;
    public bool isWatchVideo;
    public bool isVideo_Store;
    public bool isEnable_Time;
    public bool isRestart_Boost;
    public bool isHeadStart;
    public bool isSuperBoost;
    public bool isMegaBoost;
    public bool isSuperShield;
    public bool isMegaShield;
    public bool isPowerBoost_gui;
    public bool isPowerShield_gui;
    
	public Texture AdMessageNOT;
    public Texture gameover_gui;
	public Texture pause_gui;
	public Texture score_gui;
	public Texture speed_gui;
	public Texture distance_gui;
	public Texture coins_gui;
	public Texture cars_destroyed_gui;	
    public Texture KeepGoing_gui;
    public Texture PowerUps_gui;

    public Texture boost_1;
    public Texture boost_2;
    public Texture Eboost_1;
    public Texture Eboost_2;

    
    /// <summary>
    /// Sound requests: setting one queues the matching clip, and PlaySound clears it after playing,
    /// so each request plays once.
    /// </summary>
    public bool play_HiCrash;
    public bool play_LoCrash;
    public bool play_Coin;
    public bool play_ShieldPickup;
    public bool play_BoostPickup;
    public bool play_Shield_ON;
    public bool play_Shield_OFF;
    public bool play_Boost_ON;
    public bool play_Boost_OFF;
    public bool play_Engine;
    public bool play_Belt;
    public bool play_Rock;
    public bool play_ShowTime;
    public bool play_ReadyToGo;
    public bool play_GameOver;


    /// <summary>
    /// Stop requests; StopSound handles each set flag once and then clears it.
    /// </summary>
    public bool stop_HiCrash;
    public bool stop_LoCrash;
    public bool stop_Coin;
    public bool stop_ShieldPickup;
    public bool stop_BoostPickup;
    public bool stop_Shield_ON;
    public bool stop_Shield_OFF;
    public bool stop_Boost_ON;
    public bool stop_Boost_OFF;
    public bool stop_Engine;
    public bool stop_Belt;
    public bool stop_Rock;

    /// <summary>
    /// HUD boost state: 1 overlays Eboost_1 on the first slot, and 2 overlays Eboost_2 on the
    /// second slot for one GUI pass, then drops back to 0.
    /// </summary>
    public float BoostCount;
    /// <summary>
    /// Cost of the head-start item being bought; each shop button sets it before checking funds,
    /// and Deduction reads it.
    /// </summary>
    public float _price;
    public float videoDuration;
    public bool isVideoPlayTime;
    public float deduction;


    public void Start () {
        isgameOverTemp = true;

        // A Sound_state of 0 means sound on, which is also the result when the key was never
        // saved, since GetInt returns 0 then; any other value keeps this object's audio stopped.
        if (PlayerPrefs.GetInt("Sound_state") == 0) 
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    
    public void Update () {

        // Escape pauses only while the game is still running; OnGUI then draws the pause panel and
        // handles resume.
        if (Input.GetKeyDown(KeyCode.Escape) && isgameover == false)
        {
            ispause = true;
            Time.timeScale = 0;
        }

        // Unscaled time keeps counting even when Time.timeScale is 0. Either way out, a click or
        // 2.5 s, the message becomes a plain game over, and en_GameOverSoundStop lets OnGUI play
        // the game-over clip once.
        if (en_noVideoAd == true)
        {
            timeCheckNotTouch += Time.unscaledDeltaTime;
            if (Input.GetMouseButtonDown(0) || timeCheckNotTouch>2.5f)
            {
                isgameover = true;
                isWatchVideo = false;
                en_GameOverSoundStop = true;
                timeCheckNotTouch = 0;
                en_noVideoAd = false;
            }
        }

        // Sent to the object tagged HeyNormal on the first frame that sees game over; clearing
        // isgameOverTemp stops it from repeating on later frames.
        if (isgameover == true && isgameOverTemp == true)
        {
            GameObject.FindGameObjectWithTag("HeyNormal").SendMessage("ShowInter");
            isgameOverTemp = false;
        }
        // PlaySound runs before StopSound, so when a play flag and a stop flag for the same clip
        // are set in one frame, the stop wins.
        PlaySound();
        StopSound();

        // Maps elapsed seconds onto a 5-to-0 countdown: 0.5 s gives 5, 3.7 s gives 2, and anything
        // past 5 gives 0. At an exact whole second no range matches, and displayTime keeps its
        // previous value.
        if (isEnable_Time == true)
        {
            continueTime += Time.unscaledDeltaTime;
            if (continueTime>0 && continueTime<1)
            {
                displayTime = 5;
            }
            if (continueTime > 1 && continueTime < 2)
            {
                displayTime = 4;
            }
            if (continueTime > 2 && continueTime < 3)
            {
                displayTime = 3;
            }
            if (continueTime > 3 && continueTime < 4)
            {
                displayTime = 2;
            }
            if (continueTime > 4 && continueTime < 5)
            {
                displayTime = 1;
            }
            if (continueTime > 5)
            {
                displayTime = 0;
            }
        }
    }

        /// <summary>
        /// Sets the flag that Update and OnGUI use to show the no-video message and then end the
        /// run.
        /// </summary>
        public void NoVideoAd()
    {
        en_noVideoAd = true;
    }

    public void OnGUI () 
	{
        //Music
        if (isWatchVideo == false && isgameover == true && en_GameOverSoundStop == true)
        {
            // Runs once per game over, because the flag is cleared below, and only when no
            // continue offer is up. The background source switches to the non-looping game-over
            // clip, which plays only if sound is on.
            GetComponent<AudioSource>().clip = gameOverSound;
            GetComponent<AudioSource>().loop = false;
            if (PlayerPrefs.GetInt("Sound_state") == 0)
            {
                GetComponent<AudioSource>().Play();
            }
            print("game jjjjdsdjsdj");
            en_GameOverSoundStop = false;
        }


        // All rects below are in a 1280x800 layout scaled to the real screen; at 1920x1200 both
        // factors are 1.5, so the pause button at (1176, 28) lands at (1764, 42).
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity,
        new Vector3(Screen.width/1280f, Screen.height / 800f, 1));

        if (en_noVideoAd == true)
        {
            GUI.DrawTexture(new Rect(293, 500, 770, 176), AdMessageNOT);
        }

        // HUD frames and values are drawn on every pass, whether paused or over, so they stay
        // visible under the panels.
        GUI.DrawTexture (new Rect (15, 22, 250, 97), coins_gui);
		GUI.DrawTexture (new Rect (1021, 117, 250, 97), speed_gui);
		GUI.DrawTexture (new Rect (15, 117, 250, 97), score_gui);
		GUI.DrawTexture (new Rect (973, 288, 295, 105), cars_destroyed_gui); 
		GUI.DrawTexture (new Rect (973, 198, 295, 105), distance_gui); 

		GUI.DrawTexture (new Rect (49, 201, 51, 99), boost_1);
		GUI.DrawTexture (new Rect (99, 201, 51, 99), boost_2);

		// Count 2 is reset in the same pass that draws Eboost_2, so that overlay appears for a
		// single frame unless the count is set again.
		if (BoostCount==1)
		{
			GUI.DrawTexture (new Rect (49, 201, 51, 99), Eboost_1);
		}
		else if(BoostCount==2)
		{
			GUI.DrawTexture (new Rect (99, 201, 51, 99), Eboost_2);
			BoostCount = 0;
		}


		GUI.Label(new Rect(1140, 160, 2, 2), display_speed.ToString() , label_speed );
		GUI.Label(new Rect(50, 65, 2, 2), Collected_Coins.ToString() , label_score);
		GUI.Label(new Rect(1020, 243, 2, 2), display_distance.ToString() , label_distance ); 
		GUI.Label(new Rect(1140, 243, 2, 2), " Km" , label_distance );
		GUI.Label(new Rect(1100, 333, 2, 2), cars_destroyed.ToString(), label_destroyed );
        GUI.Label(new Rect(50, 160, 2, 2), PlayerScore.ToString(), label_coins);

        // The extra checks follow GUI.Button, so the button is always drawn and can be clicked.
        // Pausing only happens during a started race with no game over and no video offer.
        if (GUI.Button (new Rect (1176, 28, 88, 85), string.Empty, pause) && isgameover == false && isHeadStart == true && isWatchVideo==false) 
		{
			ispause = true;
			Time.timeScale = 0;

		}

		if(ispause == true)
		{
            // This is set on every OnGUI pass while paused; Resume clears it again on its own pass,
            // as Update runs PlaySound before StopSound.
            stop_Engine = true;
			GUI.DrawTexture(new Rect(0,221,1280,359),pause_gui);

            if (GUI.Button(new Rect(109, 466, 363, 108), string.Empty, menu)) {				
                Application.LoadLevel ("game_menu_scene");
			}
            if (GUI.Button(new Rect(459, 466, 363, 108), string.Empty, restart)) {
                Application.LoadLevel ("gameplay_1way");

				Time.timeScale = 1;
                play_Engine = true;
            }

			if(GUI.Button(new Rect(809, 466, 363, 108), string.Empty, resume))
			{
				// Resume restores time, queues the engine again and cancels this pass's stop
				// request.
				Time.timeScale = 1;
				ispause = false;
                play_Engine = true;
                stop_Engine = false;
            }
		}

		if(isgameover == true) 
		{
            // While the game-over panel is up, the continue timer and watch count are reset on
            // every pass, so a later offer starts fresh.
            isEnable_Time = false;
            continueTime = 0;
            watchCount = 0;
            GUI.DrawTexture (new Rect (0,221,1280,359),gameover_gui);
			if(GUI.Button(new Rect(109,466,363,108),string.Empty, menu))
			{				
                Application.LoadLevel ("game_menu_scene");
                Time.timeScale = 1;
                isgameover = false;

            }
            if(GUI.Button(new Rect(809,466,363,108),string.Empty, restart))
			{
				Application.LoadLevel ("gameplay_1way");
				Time.timeScale = 1;
				isgameover = false;
                
            }
			GUI.Label(new Rect(400,390,2,2), "Score : "+ PlayerScore.ToString(), label_overScore);
        }

        if (isWatchVideo == true)
        {
            // The offer switches on the countdown in Update; once more than 6 s pass without a
            // choice, it falls through to game over.
            isEnable_Time = true;


            // At most two continues: with watchCount at 2 the else branch ends the run at once.
            if (watchCount < 2)
            {
                if (continueTime > 6)
                {
                    isWatchVideo = false;
                    isgameover = true;
                }
                else
                {
                    
                    GUI.DrawTexture(new Rect(275, 198, 731, 405), KeepGoing_gui);
                    GUI.Label(new Rect(640, 330, 2, 2), displayTime.ToString(), label_Time);

                    if (GUI.Button(new Rect(461, 450, 358, 100), string.Empty, WatchVideo))
                    {

                        // Choosing the video counts one continue, hides the offer and resets the
                        // timer, then asks the object tagged UrewardMenu to run IncentiveADS.
                        watchCount = watchCount + 1;
                        isEnable_Time = false;
                        isWatchVideo = false;
                        continueTime = 0;
                        
                        GameObject.FindGameObjectWithTag("UrewardMenu").SendMessage("IncentiveADS");

                        print("watchCount: " + watchCount);
                    }
            }
        }
        else
            {
                isgameover = true;
            }
        }

        // The shop blocks the race start until a purchase or Play sets isHeadStart; the pause
        // button stays inactive until then.
        if (isHeadStart == false)
        {
            GUI.DrawTexture(new Rect(0, 221, 1280, 359), PowerUps_gui);
        
            // Each item sets _price and checks the stored coins. Only when the coins cover the
            // price does it queue its sounds, set its power-up flags and call Deduction; with too
            // few coins the click does nothing. Super items cost 100, Mega items 200.
            if (GUI.Button(new Rect(190, 305, 221, 251), string.Empty, SuperBoost))
            {
                _price = 100;
                if (PlayerPrefs.GetInt("coin_count") >= _price)
                {
                    play_Engine = true;
                    play_Rock = true;
                    play_Boost_ON = true;
                    isPowerBoost_gui = true;
                    isSuperBoost = true;
                    isHeadStart = true;
                    Deduction();
                }
            }

            if (GUI.Button(new Rect(415, 305, 221, 251), string.Empty, MegaBoost))
            {
                _price = 200;
                if (PlayerPrefs.GetInt("coin_count") >= _price)
                {
                    play_Engine = true;
                    play_Rock = true;
                    play_Boost_ON = true;
                    isPowerBoost_gui = true;
                    isMegaBoost = true;
                    isHeadStart = true;      
                    Deduction();
                }
            }

            if (GUI.Button(new Rect(645, 305, 221, 251), string.Empty, SuperShield))
            {
                _price = 100;
                if (PlayerPrefs.GetInt("coin_count") >= _price)
                {
                    play_Engine = true;
                    play_ShowTime = true;
                    play_Shield_ON = true;
                    isPowerShield_gui = true;
                    isSuperShield = true;
                    isHeadStart = true;       
                    Deduction();
                }
            }

            if (GUI.Button(new Rect(870, 305, 221, 251), string.Empty, MegaShield))
            {
                _price = 200;
                if (PlayerPrefs.GetInt("coin_count") >= _price) {
                    play_Engine = true;
                    play_ShowTime = true;
                    play_Shield_ON = true;
                    isPowerShield_gui = true;
                    isMegaShield = true;
                    isHeadStart = true;       
                    Deduction();
                }
            }

            // Play starts the race without spending coins.
            if (GUI.Button(new Rect(514, 599, 253, 102), string.Empty, Play))
            {
                play_Engine = true;
                play_Belt = true;
                isHeadStart = true;
            }
        }
    }

    /// <summary>
    /// When the rewarded video finishes, this restores normal time and requests the boost, ready
    /// and engine sounds for the restart.
    /// </summary>
    public void VideoAdd()
    {
        isRestart_Boost = true;
        play_Boost_ON = true;
        play_ReadyToGo = true;
        play_Engine = true;
        Time.timeScale = 1;
        print("video finished");
    }

	public void PlaySound()
    {
        // While sound is off nothing is played or cleared, so requests made then stay set.
        if (PlayerPrefs.GetInt("Sound_state") == 0)
        {
            if (play_HiCrash == true)
            {
                print("play_HiCrash");
                sound_HiCrash.GetComponent<AudioSource>().Play();
                play_HiCrash = false;
            }
            if (play_LoCrash == true)
            {
                print("play_LoCrash");
                sound_LoCrash.GetComponent<AudioSource>().Play();
                play_LoCrash = false;
            }
            if (play_Coin == true)
            {
                print("play_Coin");
                sound_Coin.GetComponent<AudioSource>().Play();
                play_Coin = false;
            }
            if (play_ShieldPickup == true)
            {
                print("play_ShieldPickup");
                sound_ShieldPickup.GetComponent<AudioSource>().Play();
                play_ShieldPickup = false;
            }
            if (play_BoostPickup == true)
            {
                print("play_BoostPickup");
                sound_BoostPickup.GetComponent<AudioSource>().Play();
                play_BoostPickup = false;
            }
            if (play_Shield_ON == true)
            {
                print("play_Shield");
                // Shield, boost and engine clips are not restarted if already playing, so repeated
                // requests don't cut them off; the other clips restart from the beginning each
                // time.
                if (sound_Shield_ON.GetComponent<AudioSource>().isPlaying == false)
                {
                    sound_Shield_ON.GetComponent<AudioSource>().Play();
                }
                play_Shield_ON = false;
            }
            if (play_Boost_ON == true)
            {
                print("play_Boost");
                if (sound_Boost_ON.GetComponent<AudioSource>().isPlaying == false)
                {
                    sound_Boost_ON.GetComponent<AudioSource>().Play();
                }
                play_Boost_ON = false;
            }
            if (play_Boost_OFF == true)
            {
                print("play_Boost_OFF");
                if (sound_Boost_OFF.GetComponent<AudioSource>().isPlaying == false)
                {
                    sound_Boost_OFF.GetComponent<AudioSource>().Play();
                }
                play_Boost_OFF = false;
            }
            if (play_Engine == true)
            {
                print("play_engine");
                if (sound_engine.GetComponent<AudioSource>().isPlaying == false)
                {
                    sound_engine.GetComponent<AudioSource>().Play();
                }
                play_Engine = false;
            }
            if (play_Rock == true)
            {
                print("play_Rock");
                sound_rock.GetComponent<AudioSource>().Play();
                play_Rock = false;
            }
            if (play_Belt == true)
            {
                print("play_Belt");
                sound_belt.GetComponent<AudioSource>().Play();
                play_Belt = false;
            }
            if (play_ReadyToGo == true)
            {
                print("play_ReadyToGo");
                sound_ReadyToGo.GetComponent<AudioSource>().Play();
                play_ReadyToGo = false;
            }
            if (play_ShowTime == true)
            {
                print("play_ShowTime");
                sound_ShowTime.GetComponent<AudioSource>().Play();
                play_ShowTime = false;
            }
        }
	}

	/// <summary>
	/// Unlike PlaySound, this does not check Sound_state, so stops apply even with sound off.
	/// </summary>
	public void StopSound()
    {
		if (stop_Shield_ON == true)
		{
			print("stop_Shield");
			sound_Shield_ON.GetComponent<AudioSource>().Stop();
			stop_Shield_ON = false;
		}
		if (stop_Shield_OFF == true)
		{
			print("stop_Shield");
			sound_Shield_OFF.GetComponent<AudioSource>().Stop();
			stop_Shield_OFF = false;
		}
		if (stop_Boost_ON == true)
		{
			print("stop_Boost");
			sound_Boost_ON.GetComponent<AudioSource>().Stop();
			stop_Boost_ON = false;
		}
		if (stop_Boost_OFF == true)
		{
			print("stop_Boost");
			sound_Boost_OFF.GetComponent<AudioSource>().Stop();
			stop_Boost_OFF = false;
		}
		if (stop_Engine == true)
		{
			print("stop_engine");
            if (sound_engine.GetComponent<AudioSource>().isPlaying == true)
            {
                sound_engine.GetComponent<AudioSource>().Stop();
            }
			stop_Engine = false;
		}
	}

    /// <summary>
    /// Subtracts _price from the stored coin_count and writes it back, keeping the new total in
    /// deduction. Callers check funds first; with 250 coins, a Mega item at 200 leaves 50.
    /// </summary>
    public void Deduction()
    {

        deduction = PlayerPrefs.GetInt("coin_count") - _price;
        PlayerPrefs.SetInt("coin_count", (int)deduction);
        print(deduction);
    }
}
