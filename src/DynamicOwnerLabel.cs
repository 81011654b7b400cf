/*
 * Sets this object's TextMesh once at start to the ownerName of the MA_ShuttleOwner on
 * parentObject plus "'s Shuttle"; without that component, label keeps its empty default.
 */
using UnityEngine ;
using MA_SpellOwner = MA_ShuttleOwner;


public class DynamicOwnerLabel : MonoBehaviour {

	public string label = string.Empty;
	
	public Transform parentObject;

	
	private MA_SpellOwner OwnerNameScrpt;



	// Use this for initialization
	void Start () {
	
		OwnerNameScrpt = parentObject.GetComponent<MA_SpellOwner> ();

		if (OwnerNameScrpt != null){

			label = OwnerNameScrpt.ownerName + "'s Shuttle";

			transform.GetComponent<TextMesh>().text = label;
		}
	}

}
