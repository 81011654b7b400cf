using UnityEngine ;

public class GUIOnOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fires once, on the Alt press, while left Ctrl is held; holding the keys does not repeat
		// the toggle.
		if ((Input.GetKeyDown("left alt")) && (Input.GetKey ("left ctrl"))) {
			if (StaticSwitches.display){
				StaticSwitches.display = false ;
			}else{
				StaticSwitches.display = true ;
			}
		}


	}
}
