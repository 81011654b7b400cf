// Written for this project from its callers: on a remote avatar, keeps its player's name and shows their chat bubbles.
using UnityEngine;
using System.Collections;

public class RemotePlayerLabel : MonoBehaviour {

	// Optional TextMesh children for the name and the bubble; without them the text is kept in the fields.
	public TextMesh nameText;
	public TextMesh bubbleText;
	public float bubbleTime = 5f;

	public string avatarName = string.Empty;
	public string bubble = string.Empty;
	private int bubbleCount;

	// Sent by DB_PlayerSpawnController_02 right after the avatar is spawned.
	void GetAvatarName (string playerName) {
		avatarName = playerName;
		if (nameText != null)
			nameText.text = playerName;
	}

	// Sent by InterfaceChatController for each public message of this player.
	void ShowBubble (string message) {
		bubble = message;
		if (bubbleText != null)
			bubbleText.text = message;
		StartCoroutine(HideBubble(++bubbleCount));
	}

	// Only the timer of the latest message clears the bubble.
	IEnumerator HideBubble (int count) {
		yield return new WaitForSeconds(bubbleTime);
		if (count == bubbleCount) {
			bubble = string.Empty;
			if (bubbleText != null)
				bubbleText.text = string.Empty;
		}
	}
}
