using UnityEngine;

public class AmISit : MonoBehaviour {
	SimpleMove06_Anims anim06;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (transform.parent != null) 
		{
			if (transform.parent.parent != null) 
			{
				// Sends "Sit" every frame while the grandparent is tagged "chair", so any "Sit"
				// receiver has to tolerate repeated calls.
				if(transform.parent.parent.CompareTag("chair"))
				{
					print ("dans AmISit, i am !!");
					SendMessage ("Sit");
				}
				else 
				{
					return;
				}
			}
			else if (transform.Find ("chair00")) 
			{
				print ("dans AmISit, i am on chair 00 !!");
			}//if
		}//if	    
	}//function
}//class
