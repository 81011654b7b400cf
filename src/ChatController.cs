/*
 * Runs public chat over a shared SmartFox client. Awake takes the client only when
 * SFS2X_Connection is initialized and registers OnPublicMessage, and the ProcessEvents call in
 * Update dispatches queued events to it. While the chat panel is active, Return or keypad Enter
 * toggles typing: opening blocks the avatar's movement input and focuses the field, and closing
 * sends the text and restores movement. Received lines are appended to the log, and a message from
 * another user flashes the chat button.
 */
using UnityEngine ;
using System.Collections ;
using System.Collections.Generic;
using UnityEngine.UI;


using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;



public class ChatController : MonoBehaviour  {
    private SmartFox smartFox;

 	public InputField msgField;
	public Text chat_text;
	public ScrollRect chatScrollView;

    public MAv_UniversalMove_01 mytargetScript ;
    public GameObject panel_chat ;

    private Text bt_chat_text ;
	public GameObject main_camera ;

	private Color initalColorChatText ;

	private bool typing ;




	// Use this for initialization
	void Awake() {
    // Get a reference to the SmartFox client instance
		if (SFS2X_Connection.IsInitialized) {
            smartFox = SFS2X_Connection.Connection;
			// Register callback delegate
            subscribeEvents();
		}
	}

	void Start()  {
		msgField.enabled = false ;
	}

    private void subscribeEvents()
    {
        smartFox.AddEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);        
    }

    private void unsubscribeEvents()
    {
        smartFox.RemoveEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);        
    }

    void OnDestroy()
    {
        // smartFox stays null when no connection existed at Awake.
        if (smartFox != null) unsubscribeEvents();
    }


	// Update is called once per frame
	void Update () {
	

		if (smartFox != null)
        {
            smartFox.ProcessEvents();
        }   
			
		if (panel_chat.activeSelf) {

			if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
				if (!typing) {
						activer_msg_chat ();
				} else {
						desactiver_msg_chat ();	
				} 
			}
			
		}
		
	}
		
	private void activer_msg_chat(){
		ControlMove (false);
		msgField.enabled = true ;
		msgField.OnSelect (new UnityEngine.EventSystems.BaseEventData (UnityEngine.EventSystems.EventSystem.current));
		typing = true ;

	}

	public void desactiver_msg_chat(){

        // Must run before the field is cleared, since it reads the message from the field.
        OnSendMessageButtonClick();
        msgField.text = string.Empty;
        
		msgField.enabled = false ;
		msgField.OnDeselect (new UnityEngine.EventSystems.BaseEventData (UnityEngine.EventSystems.EventSystem.current));
		ControlMove (true);
		typing = false;

	}
	public void OnSendMessageButtonClick()
	{
		// Send public message
		if (msgField.text != string.Empty && smartFox != null)
		{
			PublicMessageRequest request = new PublicMessageRequest(msgField.text);
			smartFox.Send(request);
			
			//reinit
			msgField.text = string.Empty;
		}
	}


    private void printUserMessage(User user, string message)
    {
		chat_text.text += "<b><color=purple>"+((user == smartFox.MySelf) ? "You" : user.Name) + " : </color></b> " + message +"\n";
		// Forcing the layout first lets the scroll rect see the new text height; position 0 is the
		// bottom, which keeps the newest line in view.
		Canvas.ForceUpdateCanvases ();
		chatScrollView.verticalNormalizedPosition = 0f;
     }


  	private void OnPublicMessage(BaseEvent evt)
  	{
		User sender = (User)evt.Params["sender"];
		string message = (string)evt.Params["message"];

		printUserMessage(sender, message);	

		if (sender.Id != smartFox.MySelf.Id) {	
			WarnMessageArrived();
		
		}
   }


	void ControlMove(bool inv){
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		MAv_UniversalMove_01 playerScript = player.GetComponent<MAv_UniversalMove_01> ();

		// When enterKey is true, the movement script skips its key and mouse steering, so typing
		// doesn't move the avatar.
		playerScript.enterKey = !inv;
	}


	/// <summary>
	/// Must be called before any message from another user arrives, since Flash and
	/// initButtonChatColor use these values.
	/// </summary>
	public void setBTChatText(Text c_text){
		bt_chat_text = c_text;
		initalColorChatText = bt_chat_text.color;

	}

	void WarnMessageArrived(){
		StartCoroutine (Flash (2));
	}


	/// <summary>
	/// With flashCount 2, orange and the stored color alternate for 0.2 s each, 0.8 s in all;
	/// orange then stays until initButtonChatColor runs.
	/// </summary>
	IEnumerator Flash(int flashCount){
		for (int i = 0; i < flashCount; i++) {
			bt_chat_text.color = new Color (1f, 0.64f, 0f);
			yield return new WaitForSeconds (0.2f);
			bt_chat_text.color = initalColorChatText;
			yield return new WaitForSeconds (0.2f);
		}
		bt_chat_text.color = new Color (1f, 0.64f, 0f);

	}

	public void initButtonChatColor(){
		bt_chat_text.color = initalColorChatText;
	}

	public void activate_camera_player(){
		main_camera.GetComponent<WowCamera_003> ().enabled = true;
	}

	public void unactivate_camera_player(){
		main_camera.GetComponent<WowCamera_003> ().enabled = false;
	}
}
