using UnityEngine ;

public class AttachTrigger : MonoBehaviour {
	public Transform elementToAttach ;
	public Vector3 attachmentPositionOffset ;
	public Vector3 attachmentRotationOffset ;

	public GUISkin gSkin ;

	public int HorizontalButtonOffset ;
	public Color colorButton ;
	public bool okForAttach ;
	
	public bool lockUnlock ;
	private bool attached ;

	private GameObject ship ;

	// Use this for initialization
	void Start () {
		ship = GameObject.FindGameObjectWithTag ("Vessel") ;

	}	
	
	// Update is called once per frame
	void Update () {
	
	}



	
	void OnTriggerEnter (Collider other)
	{
		if(other.CompareTag("Player"))
		{
			if (ship != null){
				// Allows the lock button only when the ship is currently a child of the player,
				// meaning the player is carrying it.
				if (ship.transform.IsChildOf (other.transform)) {
							
					if (elementToAttach != null) {
						print ("Bingo, suis dans AttachTrigger");
						okForAttach = true;			
						//we have create a var that is accessible by othe scripts
			
					}
				}
			}
		}
	}

	// when the object come at contact the ship, 
	void OnTriggerStay (Collider other)
	{
		if(other.CompareTag("Player")){
			if (ship != null){
				if (elementToAttach != null){
					// lockUnlock is set by the OnGUI button; attached keeps the parent from being
					// assigned again on every stay frame.
					if (lockUnlock){
						if (!attached){				
							elementToAttach.transform.parent = ship.transform;
							attached = true;
						}
					}else{
						// While unlocked, the element is detached again on every stay frame.
						elementToAttach.transform.parent = null;
						attached = false;
					}
				}
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(other.CompareTag("Player"))
		{
			if (elementToAttach != null) {
				print ("Bingo, je quitte AttachTrigger");
					okForAttach = false;			
					//we have create a var that is accessible by othe scripts
				}
		}
	}

	//display the GUI button
	void OnGUI()
	{
		GUI.skin = gSkin ;
		
		// The button is shown only between trigger enter and exit. Unlocking detaches the element
		// at once, without waiting for the next stay event.
		if (okForAttach) {
			if (!lockUnlock){
				GUI.contentColor = colorButton ;
				// Anchored 200 px from the right edge and shifted by HorizontalButtonOffset, so
				// that several triggers can place their buttons side by side.
				if (GUI.Button (new Rect (Screen.width - 200 + HorizontalButtonOffset, Screen.height - 50, 43, 43), "LOCK")) {
					print ("Bingo, suis dans LOCK");
					lockUnlock = true;
				}
			}else{
				GUI.contentColor = colorButton ;

				if (GUI.Button (new Rect (Screen.width - 200 + HorizontalButtonOffset, Screen.height - 50, 43, 43), "UN\nLOCK")) {
					print ("Bingo, suis dans UNLOCK");
					lockUnlock = false;
					elementToAttach.transform.parent = null;

				}
			}
		}
	
	}



}
