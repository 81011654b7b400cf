/*
 * Holds a user's name and two string IDs, and ToString joins the three with spaces.
 */
using Sfs2X.Entities;
using UnityEngine;

public class Player {

	public string username { get; set; }
	public string sfs_ID { get; set; }
	public string room_ID { get; set; }

	public override string ToString() { return string.Format("{0} {1} {2}", username, sfs_ID, room_ID); }
}
