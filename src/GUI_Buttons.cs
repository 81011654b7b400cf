/*
 * Draws two immediate-mode toggle buttons, Chat and Web, near the bottom right while
 * StaticSwitches.display is set. Each click flips a readyToFire flag and copies it into
 * StaticSwitches.chatOnOff or webOnOff. Each label shows what the next click will do, so Off
 * appears while the switch is on.
 */
using UnityEngine ;

[ExecuteInEditMode ]

public class GUI_Buttons : MonoBehaviour {


	public GUISkin skin ;
	public int guiDepth;

	public bool readyToFire_00 ;
	public bool readyToFire_01 ;


	
	// Use this for initialization
	void Start () {
		readyToFire_00 = false ;
		readyToFire_01 = false ;
	}

	void OnGUI(){
	
		if (StaticSwitches.display) {	
			GUI.depth = guiDepth ;
			GUI.skin = skin ;

			string msg_00 = "Chat\n";
			if (readyToFire_00)
				msg_00 += "Off" ;
			else
				msg_00 += "On" ;

			string msg_01 = "Web\n";
			if (readyToFire_01)
				msg_01 += "Off" ;
			else
				msg_01 += "On" ;


			// Chat button
			if (GUI.Button (new Rect (Screen.width - 450, Screen.height - 50, 43, 43), msg_00)) {
				if (readyToFire_00){					
					StaticSwitches.chatOnOff = false ;
					readyToFire_00 = false;
				}else{
					StaticSwitches.chatOnOff = true ;
					readyToFire_00 = true;
				}
			}

			// Web Browser
			if (GUI.Button (new Rect (Screen.width - 400, Screen.height - 50, 43, 43), msg_01)) {
				if (readyToFire_01){					
					StaticSwitches.webOnOff = false ;
					readyToFire_01 = false;
				}else{
					StaticSwitches.webOnOff = true ;
					readyToFire_01 = true;
				}
			}

		}


	}

}
