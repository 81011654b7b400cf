using System ;
using UnityEngine ;

	[ExecuteInEditMode ]


public class AnimsController : MonoBehaviour {
	private string buttonname_01 ;
	private bool click ;

	private MAv_UniversalMove_01 moveCtrlScript ;
	private SimpleMove06_Anims script_00 ;

	// Use this for initialization
	void Start () {
		moveCtrlScript = GetComponent<MAv_UniversalMove_01> () ;

	
	}

	// Launch avatar in animation mode
	public void launch_player_anims(){
		// The target of externalAnims follows StaticSwitches.LinkedToRobot: the avatar's own
		// mover, or the mover on the object tagged "myRobot".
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
		// Setting externalAnims stops the mover from replacing this emote with Idle while the
		// avatar stands still.
		moveCtrlScript.externalAnims = true ;
		// The animation script is looked up again on every call, so a robot linked later is also
		// found.
		script_00 = get_script_player_ou_robot ();
		if (script_00) {
			// Names must match exactly, including spaces and case. An unknown name plays nothing
			// but still leaves externalAnims set to true.
			switch (anim) {
				case "Cercle":	script_00.Cercle ();
								break;

				case "Connect":	script_00.Connect ();
								break;

				case "Dance 1":	script_00.Dance1 ();
								break;

				case "Dance 2":	script_00.Dance2 ();
								break;

				case "Dance 3":	script_00.Dance3 ();
								break;

				case "Double Flip":	script_00.DoubleFlip ();
									break;

				case "Lotus":	script_00.Lotus ();
								break;

				case "Jump":	script_00.Jump ();
								break;

				case "Sleep":	script_00.Sleep ();
								break;

				case "Transat":	script_00.Transat ();
								break;

				case "Turn":	script_00.Turn ();
								break;

				case "Wave":	script_00.Wave ();
								break;
			}

		}
	}


	/// <summary>
	/// Returns null when the robot mode is on but no "myRobot" object exists; the caller then plays
	/// nothing.
	/// </summary>
	SimpleMove06_Anims get_script_player_ou_robot()
	{
		SimpleMove06_Anims script_00 = null ;
		if (! StaticSwitches.LinkedToRobot){
			script_00 = GetComponentInChildren<SimpleMove06_Anims> ();
		}else{
			GameObject myRobot = GameObject.FindGameObjectWithTag ("myRobot") ;
			if (myRobot != null){
				 script_00 = myRobot.GetComponent < SimpleMove06_Anims > () ;
			}
				
		}

		return script_00 ;
	}
		

}
