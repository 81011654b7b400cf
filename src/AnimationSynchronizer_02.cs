using UnityEngine;
using Sfs2X;
using Sfs2X.Util;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

/*This is been performed to synchronize animation with SFS2X*/

[ExecuteInEditMode]
public class AnimationSynchronizer_02 : MonoBehaviour 
{

	//execute mode
	
	private bool sendMode; //set to true twhen running in send mode. 
	private bool receiveMode;
	private SmartFox smartFox;
	public bool debug; 
	private SimpleMove06_Anims simple06;
	
	public string lastState="idle";
	
	void Awake () 
	{
		// Reuses the shared connection when it exists. Otherwise a new, unconnected client is
		// created.
		if (SFS2X_Connection.IsInitialized) smartFox = SFS2X_Connection.Connection;
		else smartFox = new SmartFox(); 
		
	}
	
	void StartSendingAnim()
	{
		sendMode=true;
		receiveMode=false;
		
	}
	
	public void StartReceiving()
	{
		sendMode=false; 
		receiveMode=true;
		
		//to ensure correct animation is playing
		GetComponent<Animation>().Play(lastState);
	}

	
	void PlayAnimation(string message)
	{
		
		if(sendMode==true)
		{
			// A message is sent only when the state changes, which avoids resending the same
			// animation every frame.
			if(lastState!=message)
			{
				lastState=message;
				SendAnimationMessage(message);

			}//if
			
		}
		else if(receiveMode==true)
		{
			//on recupere les scripts pour acceder aux animations
			GameObject myRobot = GameObject.FindGameObjectWithTag("myRobot");

			if(myRobot !=null)
			{
				// When the player's robot is under this object's hierarchy, the robot plays the
				// animation instead of this object.
				if(myRobot.transform.IsChildOf(transform.root))
				{
					simple06 = myRobot.GetComponent<SimpleMove06_Anims>();
					simple06.GetComponent<Animation>().CrossFade(message);
					
				}
				else
				{
					simple06 = transform.GetComponent<SimpleMove06_Anims>();				
					simple06.GetComponent<Animation>().CrossFade(message);
				}//if
			}
			else
			{//cas des GO sans robot associé
				simple06 = transform.GetComponent<SimpleMove06_Anims>();				
				simple06.GetComponent<Animation>().CrossFade(message);
			}//if
		}//if
		
	}//void


	//cette fonction envoie au serveur l'animation jouée par le player
	void SendAnimationMessage(string message)
	{
		int myID = smartFox.MySelf.Id;
		ISFSObject objOut = new SFSObject();
		
		// The "cmd" field repeats the extension command name "an".
		objOut.PutUtfString ("cmd", "an");
		objOut.PutUtfString ("msg", message);
		smartFox.Send (new ExtensionRequest("an", objOut));
		
	}//function

}//class
