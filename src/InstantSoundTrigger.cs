using UnityEngine ;


//Place this script on an empty gameobject, then attach a trigger collider to
//it with trigger enabled.  The AudioSource that you attach to the same gameobject
//will play whenever something with the tag "groundPlane" crosses the trigger.

[RequireComponent (typeof (AudioSource))]
public class InstantSoundTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	
	void OnTriggerEnter (Collider other)
	{
		// Footstep sounds play only when a collider tagged "groundPlane" enters the trigger; each
		// entry restarts the clip.
		if(other.CompareTag("groundPlane"))
		{
			Debug.Log ("I play Foot-Sound");
			GetComponent<AudioSource>().Play();

		}
	}




	
}
