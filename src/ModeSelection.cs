/*
 * Runs the mode-selection screen. It plays or stops the attached audio from a stored sound
 * setting, draws a title and three buttons laid out for 1280x800, stores the chosen mode and loads
 * its gameplay scene, and returns to the menu on Escape.
 */
using UnityEngine;

[System.Serializable]
public class ModeSelection : MonoBehaviour {

	public int mode_choice;

	public GUIStyle one_way;
	public GUIStyle two_way;
	public GUIStyle Back;
	public Texture Select_mode;

	public int x;
	public int y;

	//----------------------------------------------------------
	public void Start(){
		// A missing key reads as 0, so audio plays until another value is stored.
		if (PlayerPrefs.GetInt("Sound_state") == 0) 
		{audio.Play();} else 
		{audio.Stop();}

	}

	//----------------------------------------------------------
	public void Update(){

		QuitGame();
	}

	//----------------------------------------------------------
	public void OnGUI(){
		// Scales 1280x800 design coordinates to the real screen; on 640x400, x 254 draws at 127.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / 1280f, Screen.height / 800f, 1));
		
		GUI.DrawTexture(new Rect(20,85,601,130),Select_mode);
			
		if(GUI.Button(new Rect(254,244,353,412),"",one_way)){
				mode_choice = 1;
				// Stored before the scene load so the choice outlives this scene.
				PlayerPrefs.SetInt("Select_mode",mode_choice);
				Application.LoadLevel ("gameplay_1way");
			}
		if(GUI.Button(new Rect(674,244,353,412),"",two_way)){
				mode_choice = 2;
				PlayerPrefs.SetInt("Select_mode",mode_choice);
				Application.LoadLevel ("gameplay_2way");
			}
		if(GUI.Button(new Rect(27,698,253,102),"",Back)){
				Application.LoadLevel ("game_carSelection");
			}
	}

	//----------------------------------------------------------
	public void QuitGame(){

		if (Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel ("game_menu_scene");
		}	
	}
}
