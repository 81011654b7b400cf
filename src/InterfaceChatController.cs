/*
 * Runs the public chat panel over a SmartFox connection. It reuses the shared connection when
 * SFS2X_Connection reports it initialised, and dispatches queued events each frame in Update.
 * Incoming messages are appended to the scroll view. Messages from other users also show a bubble
 * over that user's avatar and flash the tab. Clicking the tab toggles the panel animation and
 * informs InterfaceGlobalController.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Entities;

public class InterfaceChatController : MonoBehaviour {

	// Interface
	public Animator chatPanelAnim;
	public ScrollRect chatScrollView;
	public Text chatText;
	public CanvasGroup chatControls;
	public Image image_tab_chat;
	private InterfaceGlobalController interface_globale;

	public Button bt_chat;
	public Sprite image_bt;
	public Sprite image_bt_clicked;

	/// <summary>
	/// Awake replaces this with the shared connection when one exists; otherwise this separate
	/// instance is used.
	/// </summary>
	private SmartFox sfs = new SmartFox();

	void Awake() {
		Application.runInBackground = true;
		if (SFS2X_Connection.IsInitialized)
			sfs = SFS2X_Connection.Connection;
		subscribeEvents();
	}

	// Use this for initialization
	void Start () {
		interface_globale = gameObject.GetComponent<InterfaceGlobalController>();
	}

	// Register SmartFox event listeners
	private void subscribeEvents() {
		sfs.AddEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);
	}
	
	private void unsubscribeEvents() {
		sfs.RemoveEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);
	}

	void Update() {
		if (sfs != null)
			sfs.ProcessEvents();
	}

	void OnApplicationQuit() {
		unsubscribeEvents();
	}

	void OnDestroy() {
		unsubscribeEvents();
	}

	public void OnChatTabClick() {
		// The animator parameter holds the open state, and each click inverts it.
		bool panelOpen = chatPanelAnim.GetBool("panelOpen");
		panelOpen = !panelOpen;
		chatPanelAnim.SetBool("panelOpen", panelOpen);
		interface_globale.set_chat_on(panelOpen);
		image_tab_chat.color = Color.white;
		if (panelOpen) {
			bt_chat.GetComponent<Image>().sprite = image_bt_clicked;
		} else {
			bt_chat.GetComponent<Image>().sprite = image_bt;
		}
	}

	private void WarnMessageArrived() {
		StartCoroutine(Flash(2));
	}

	/// <summary>
	/// Alternates the tab between the (1, 0.64, 0) colour and white every 0.2 s, then leaves it
	/// coloured: two flashes take 0.8 s.
	/// </summary>
	private IEnumerator Flash(int flashCount) {
		for (int i = 0; i < flashCount; i++) {
			image_tab_chat.color = new Color(1f, 0.64f, 0f);
			yield return new WaitForSeconds(0.2f);
			image_tab_chat.color = Color.white;
			yield return new WaitForSeconds(0.2f);
		}
		image_tab_chat.color = new Color(1f, 0.64f, 0f);
	}

	// Send public message when keyboard's send button is clicked (mobile)
	public void OnSendMessageButtonClick() {
		InputField inputField = chatControls.GetComponentInChildren<InputField>();
		// Empty input sends nothing; after a send the field is cleared and deselected.
		if (inputField.text != string.Empty) {
			sfs.Send(new PublicMessageRequest(inputField.text));
			inputField.text = string.Empty;
			inputField.OnDeselect(new BaseEventData(EventSystem.current));
		}
	}

	// Send public messagee when enter or keypad-enter is pressed
	public void OnSendMessageKeyPress() {
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			OnSendMessageButtonClick();
		}
	}

	// Print a user message to the chat panel
	private void printUserMessage(User user, string message) {
		// Shows the sender's name in rich-text bold, with the local user shown as "You".
		chatText.text += "<b>" + ((user == sfs.MySelf) ? "You" : user.Name) + " : </b> " + message + "\n";
		// Rebuilds the layout so the new text height is known before scrolling to the bottom,
		// where 0 is the lowest position.
		Canvas.ForceUpdateCanvases();
		chatScrollView.verticalNormalizedPosition = 0f;
	}

	// Public message received
	private void OnPublicMessage(BaseEvent evt) {

		User user = (User)evt.Params["sender"];
		string message = (string)evt.Params["message"];
		printUserMessage(user, message);

		// Show message bubble
		if (user.Id != sfs.MySelf.Id) {

			// Avatars are found by name, for example user Id 7 gives "remote_7". If none exists,
			// only the tab flashes.
			GameObject rp = GameObject.Find("remote_" + user.Id);
			if (rp) {
				rp.SendMessage("ShowBubble", message);
			}
			WarnMessageArrived();
		}
	}
}
