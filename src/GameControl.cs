/*
 * Runs the in-race interface for the selected bike. Start enables the bike at the index stored
 * under Bike_Num and gives its transform to the follow camera. Update and OnGUI share the pause_
 * and gameOver flags, which decide whether the cash display, the pause panel or the game-over
 * panel is drawn. Pausing freezes play by setting Time.timeScale to 0. Ad, sign-in and analytics
 * requests go by SendMessage to other components on this GameObject. Analytics requests are sent
 * only while the SendAnalytics pref is 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameControl : MonoBehaviour
{
    public bool gameOver;
    public GameObject[] bikes_;

    public SmoothFollow cam_;

    public bool pause_;

    public GUIStyle pause_btn;
    public GUIStyle cash_;
    public GUIStyle menu_btn;
    public GUIStyle retry_btn;
    public GUIStyle resume_btn;

    public GUIStyle yes_btn;
    public GUIStyle no_btn;

    public GameObject objsound_;

    public GUIStyle textStyle;
    public GUIStyle text_Style;

    public bool play_signin;
    public string en_ = "null";

    public bool ad_bool;

    public virtual void Start()
    {
        // The stored index must lie within bikes_. GameOver_popup reads the same index again to
        // measure distance.
        bikes_[PlayerPrefs.GetInt("Bike_Num", 0)].active = true; // Activates the appropriate bike
        cam_.target = bikes_[PlayerPrefs.GetInt("Bike_Num", 0)].transform; // Sets the target for the camera

        // SendAnalytics defaults to 0, so these messages go out unless the pref has been set to
        // another value.
        if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
            gameObject.SendMessage("ChangeScreen");
    }

    public virtual void Update()
    {

        // Escape opens the pause panel only during play. If a pause panel is already open it
        // closes it, even after game over. If the game is over and nothing is paused, Escape does
        // nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!pause_ && !gameOver)
            {
                pause_ = true;
                Time.timeScale = 0;
                gameObject.SendMessage("ShowBanner");
                gameObject.SendMessage("ShowUniAds");
            }
            else
            {
                if (pause_)
                {
                    gameObject.SendMessage("HideBanner");
                    pause_ = false;
                    Time.timeScale = 1;
                }
            }
        }

    }

    public virtual void GameOver ()
    {
        gameOver = true;
    }

    /// <summary>
    /// BikeControl sends Score for each zombie it hits; each adds one to the Cash shown here.
    /// </summary>
    public virtual void Score()
    {
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 1);
    }

    /// <summary>
    /// Reference resolution: every Rect in the GUI methods is laid out in these units, and
    /// AutoResize scales them to the real screen.
    /// </summary>
    public int Swidth = 1280;
    public int Sheight = 800;

    public Texture pause_bg;
    public Texture gameover_bg;

    public virtual void OnGUI()
    {
        // Must run before any GUI call so that the scale matrix applies to all of them.
        AutoResize(Swidth, Sheight);
        // If the game Isn't paused or over:
        if (!pause_ && !gameOver)
        {
            /// Shows the cash.
            GUI.Label(new Rect(Swidth - 268, 10, 268, 90), "" + PlayerPrefs.GetInt("Cash", 0), cash_);
            /// shows the pause button.
            if (GUI.Button(new Rect(Swidth - 72 - 10, 110, 72, 70), "", pause_btn))
            {
                // Mirrors the Escape path in Update. A timeScale of 0 stops scaled time until
                // resume or a level load sets it back to 1.
                pause_ = true;
                Time.timeScale = 0;
                gameObject.SendMessage("ShowUniAds");
                gameObject.SendMessage("ShowBanner");
            }
            // The sign-in offer with the best distance, shown while riding until yes or no is pressed.
            if (play_signin)
                LeaderBoard_PopUp();
        }
        // If the the game is paused, gives teh pause GUI.
        if (pause_)
            PausePopUp();

        //Game over GUI!
        if (gameOver)
        {
            // OnGUI can run several times per frame, so ad_bool makes call_ad go out only once.
            // Nothing shown here resets it.
            if (!ad_bool)
            {
                ad_bool = true;
                gameObject.SendMessage("call_ad");
            }
            GameOver_popup();
        }
    }

    public Texture lb_tex;
    public virtual void LeaderBoard_PopUp()
    {
        // Centres the texture: with Swidth 1280, x is 640 minus half its width.
        GUI.DrawTexture(new Rect(Swidth / 2 - lb_tex.width / 2, Sheight / 2 - lb_tex.height / 2, lb_tex.width, lb_tex.height), lb_tex);
        GUI.Label(new Rect((Swidth / 2) - 125, Sheight / 2, 300, 100), "" + PlayerPrefs.GetFloat("HighScore", 0f).ToString("F0") + " km", text_Style);	

        if (GUI.Button(new Rect((Swidth / 2) - 159 - 40, Sheight / 2 + 80, 159, 127), "", yes_btn))
        {
            // Both buttons clear play_signin; only yes also sends SignIn.
            play_signin = false;
            gameObject.SendMessage("SignIn");
        }
        if (GUI.Button(new Rect((Swidth / 2) + 40, Sheight / 2 + 80, 159, 127), "", no_btn))
            play_signin = false;
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so callers set Time.timeScale to 1 first. At 0 the wait
    /// would never end and the level would never load.
    /// </summary>
    public virtual System.Collections.IEnumerator Load_level(int i)
    {
        gameObject.SendMessage("HideBanner");
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(i);
    }

    /// Pause Popup
    public virtual void PausePopUp()
    {
        // With Swidth 1280, the three 104-wide buttons start at x 434, 588 and 742, leaving
        // 50-unit gaps on either side of the centred retry button.
        GUI.DrawTexture(new Rect((Swidth / 2) - (pause_bg.width / 2), Sheight / 2 - (pause_bg.height / 2), pause_bg.width, pause_bg.height), pause_bg);
        // If the user presses the menu button:
        if (GUI.Button(new Rect((Swidth / 2) - (104 + 52 + 50), (Sheight / 2) + 50, 104, 80), "", menu_btn))
        {
            Time.timeScale = 1;
            StartCoroutine(Load_level(0));
            if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
                gameObject.SendMessage("ButtonPressed", "Pause Menu Btn");
        }

        // If the user presses the retry button:
        if (GUI.Button(new Rect((Swidth / 2) - 52, (Sheight / 2) + 50, 104, 80), "", retry_btn))
        {
            Time.timeScale = 1;
            // Retry loads scene index 2, the same scene the game-over retry loads. Menu loads
            // index 0.
            StartCoroutine(Load_level(2));

            if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
                gameObject.SendMessage("ButtonPressed", "Pause Retry Btn");
        }

        // If the user presses the resume button:
        if (GUI.Button(new Rect((Swidth / 2) + 52 + 50, (Sheight / 2) + 50, 104, 80), "", resume_btn))
        {
            Time.timeScale = 1;
            pause_ = false;
            gameObject.SendMessage("HideBanner");

            if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
                gameObject.SendMessage("ButtonPressed", "Pause Resume Btn");
        }
    }

    /// <summary>
    /// Scales GUI per axis by screen size over reference size. For example, a 1920x1200 screen with
    /// 1280x800 gives 1.5 on both axes; unequal ratios stretch the layout.
    /// </summary>
    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2((float)Screen.width / (float)screenWidth, (float)Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
    }

    //gameover popup
    public virtual void GameOver_popup()
    {
        GUI.DrawTexture(new Rect((Swidth / 2) - (gameover_bg.width / 2), Sheight / 2 - (gameover_bg.height / 2), gameover_bg.width, gameover_bg.height), gameover_bg);

        // Distance is the bike's z position divided by 200. For example, z 5000 shows 25 km after
        // F0 rounding.
        float distance_ = bikes_[PlayerPrefs.GetInt("Bike_Num", 0)].transform.position.z / 200;
        GUI.Label(new Rect((Swidth / 2), Sheight / 2, 300, 100), "" + distance_.ToString("F0") + " km", textStyle);

        // A distance that beats the best is recorded as the new best.
        if (distance_ > PlayerPrefs.GetFloat("HighScore", 0f))
            PlayerPrefs.SetFloat("HighScore", distance_);

        // Placed 45 units above the distance label.
        GUI.Label(new Rect((Swidth / 2), Sheight / 2 - 45, 300, 100), "" + PlayerPrefs.GetFloat("HighScore", 0f).ToString("F0") + " km", textStyle);

        // If the user presses the menu button:
        if (GUI.Button(new Rect((Swidth / 2) - (104 + 40), (Sheight / 2) + 80, 104, 80), "", menu_btn))
        {
            StartCoroutine(Load_level(0));

            if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
                gameObject.SendMessage("ButtonPressed", "GameOver Menu Btn");
        }

        // If the user presses the retry button:
        if (GUI.Button(new Rect((Swidth / 2) + 40, (Sheight / 2) + 80, 104, 80), "", retry_btn))
        {
            StartCoroutine(Load_level(2));

            if (PlayerPrefs.GetInt("SendAnalytics", 0) == 0)
                gameObject.SendMessage("ButtonPressed", "GameOver Retry Btn");
        }
    }
}
