/*
 * Holds an owner's code and name; DynamicOwnerLabel reads ownerName for its label.
 */
using UnityEngine ;

public class MA_ShuttleOwner : MonoBehaviour
{
	public int ownerCode ;
	public string ownerName ;

}
