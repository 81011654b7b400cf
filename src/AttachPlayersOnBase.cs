/*
 * Parents any collider tagged Player to this object while it stays in the trigger, so it moves
 * along with it; entry also shifts it by onDiskPositionOffset, and exit unparents it.
 */
using UnityEngine ;

public class AttachPlayersOnBase : MonoBehaviour {
	public Vector3 onDiskPositionOffset ;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		


	void OnTriggerEnter (Collider other)
	{
		if(other.CompareTag("Player"))
		{
			print("je suis attache à la base");

			other.transform.parent = transform;
			other.transform.position = other.transform.position + onDiskPositionOffset ;

		}

	}

	void OnTriggerExit (Collider other)
	{
		if(other.CompareTag("Player"))
		{
			print("je suis detache à la base");


			other.transform.parent = null;

		}
	}









}
