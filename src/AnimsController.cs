/*
 * Lets outside callers play named avatar animations. launch_anim sets externalAnims on the
 * movement component, which stops its grounded idle fallback from replacing the clip. It then
 * calls the SimpleMove06_Anims method matching the name, on this object's children, or on the
 * object tagged "myRobot" when StaticSwitches.LinkedToRobot is set. launch_player_anims clears the
 * flag to return control.
 */
using System ;
using UnityEngine ;

	[ExecuteInEditMode ]


public class AnimsController : MonoBehaviour {
	private string buttonname_01 ;
	private bool click ;

	private MAv_UniversalMove_01 moveCtrlScript ;
	private SimpleMove06_Anims anims ;

	// Use this for initialization
	void Start () {
		moveCtrlScript = GetComponent<MAv_UniversalMove_01> () ;

	
	}

	// Launch avatar in animation mode
	public void launch_player_anims(){
		if (! StaticSwitches.LinkedToRobot){
			moveCtrlScript = GetComponent<MAv_UniversalMove_01> ();
			moveCtrlScript.externalAnims = false ;
		}else{
			GameObject myRobot = GameObject.FindGameObjectWithTag ("myRobot") ;
			moveCtrlScript = myRobot.GetComponent < MAv_UniversalMove_01 >() ;
			moveCtrlScript.externalAnims = false ;
			}
	}

	public void launch_anim(string anim){
		// Acts on whichever component Start stored or the last launch_player_anims call chose.
		moveCtrlScript.externalAnims = true ;
		anims = get_script_player_ou_robot ();
		if (anims) {
			// Names must match exactly, spaces and case included; any other string plays nothing.
			switch (anim) {
				case "Cercle":	anims.Cercle ();
								break;

				case "Connect":	anims.Connect ();
								break;

				case "Dance 1":	anims.Dance1 ();
								break;

				case "Dance 2":	anims.Dance2 ();
								break;

				case "Dance 3":	anims.Dance3 ();
								break;

				case "Double Flip":	anims.DoubleFlip ();
									break;

				case "Lotus":	anims.Lotus ();
								break;

				case "Jump":	anims.Jump ();
								break;

				case "Sleep":	anims.Sleep ();
								break;

				case "Transat":	anims.Transat ();
								break;

				case "Turn":	anims.Turn ();
								break;

				case "Wave":	anims.Wave ();
								break;
			}

		}
	}


	SimpleMove06_Anims get_script_player_ou_robot()
	{
		SimpleMove06_Anims anims = null ;
		if (! StaticSwitches.LinkedToRobot){
			anims = GetComponentInChildren<SimpleMove06_Anims> ();
		}else{
			GameObject myRobot = GameObject.FindGameObjectWithTag ("myRobot") ;
			if (myRobot != null){
				 anims = myRobot.GetComponent < SimpleMove06_Anims > () ;
			}
				
		}

		return anims ;
	}
		

}
