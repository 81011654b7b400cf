/*
 * Draws an IMGUI chat window on the shared SmartFox connection and switches the local player's
 * movement while the user types. A first Enter starts typing. A second Enter adds a non-empty
 * message to the local list and sends it as a public message. ShowChatWindow moves focus between
 * the scroll view and the text field and passes the typing state to the Player's
 * MAv_UniversalMove_01 through enterKey. The window appears only while StaticSwitches.chatOnOff is
 * true.
 */
using UnityEngine;
using System.Collections.Generic;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;

[ExecuteInEditMode]
public class DB_GlobalGUI_00 : MonoBehaviour {

	public GUISkin skin;
	public int guiDepth;
	
	public bool readyToFire_01;
	
	public Rect chatWindow = new Rect(290, 250, 280, 240);
	private List<string> messages = new List<string>();
	private Vector2 scrollPosition;
	private string userMessage = string.Empty;
	private bool typingMessage;
	private bool display = true;
	public bool enter;
	/// <summary>
	/// Proxies the static switch, so the setting is shared with code outside this component.
	/// </summary>
	public bool chatOnOff { get { return StaticSwitches.chatOnOff; } set { StaticSwitches.chatOnOff = value; } }
	
	private SmartFox sfs;
	
	void Awake() {
		if(SFS2X_Connection.IsInitialized) sfs = SFS2X_Connection.Connection; else sfs = new SmartFox();


	}
	
	// Use this for initialization
	void Start () {
		readyToFire_01 = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void LateUpdate() {
	
	}
	
	
	// The Main GUI method
	void OnGUI()
	{
		GUI.skin = skin;
		if(StaticSwitches.display)
			readyToFire_01 = true;
	
		// Enter is handled before the window is drawn. Event.current.Use consumes it, and the else
		// branch skips the window for that event.
		if(EnterPressed() && chatOnOff )
		{
			print ("Current event detected is :" + Event.current.type);
			
			if(!typingMessage)
			{
				typingMessage = true;
			}
			else
			{
				if (userMessage.Length > 0)
				{
					AddMyChatMessage(userMessage);
					userMessage = string.Empty;
				}
				typingMessage = false;
			}
			Event.current.Use();
		}
		else if (chatOnOff )
		{
			chatWindow = GUI.Window(0, chatWindow, ShowChatWindow, "Chat");
		}
	}

	
	private bool EnterPressed()
	{
		// Matches the typed character '\n', not a key code.
		return (Event.current.type == EventType.KeyDown && Event.current.character == '\n');
	}
	
	
	private void ShowChatWindow (int id)
	{
		GUI.SetNextControlName("scroll");
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		foreach (string message in messages)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(message);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(3);
		}
		GUILayout.EndScrollView();
		
		// ControlMove inverts its argument. When not typing, enterKey becomes false and focus goes
		// to the scroll view; while typing, enterKey becomes true and focus goes to the text
		// field.
		if (!typingMessage) { enter=true; ControlMove(enter); GUI.FocusControl("scroll"); }

		GUI.SetNextControlName("text");
		userMessage = GUILayout.TextField(userMessage);
		if (typingMessage) { enter=false; ControlMove(enter); GUI.FocusControl("text"); }
		
		
		
		GUILayout.Label("Press Enter to type \nand again to send");
		GUI.DragWindow();
	}
	
	private void AddMyChatMessage(string message)
	{

		string name = sfs.MySelf.Name;		
		AddChatMessage(name + ": " + message);		
		SendChatMessage(message);
	}
	
	private void AddChatMessage(string message)
	{
		messages.Add(message);
		// A huge y offset scrolls to the bottom, because the scroll view clamps it to its content
		// height.
		scrollPosition.y = 1e10f;
	}
	
	private void SendChatMessage(string message)
	{
		sfs.Send( new Sfs2X.Requests.PublicMessageRequest(message) );
	}
	
	void ControlMove(bool inv) {
		
		// Expects an object tagged Player that carries MAv_UniversalMove_01.
		GameObject local = GameObject.FindGameObjectWithTag("Player");
		MAv_UniversalMove_01 local_MAv_playerMove = local.GetComponent<MAv_UniversalMove_01>();
		local_MAv_playerMove.enterKey = !inv;
	}

}
