/*
 * Drives the player's movement speed from four speed buttons. Start selects speed 1.
 * button_speed_clicked, given "1" to "4", highlights the matching button, cross-fades the joueur
 * Animation to the clip named Vitesse plus that digit over one second, and sets
 * StaticSwitches.walking true only for speed 1. Clicks are ignored while
 * StaticSwitches.LinkedToRobot is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoystickController : MonoBehaviour 
{
    public GameObject joueur;
    public Button bt_f1;
    public Button bt_f2;
    public Button bt_f3;
    public Button bt_f4;
    public Button zoom_in;
    public Button zoom_out;
    public Sprite image_bt;
    public Sprite image_bt_clicked;


    // Use this for initialization
    void Start () 
	{
        // Sets the same state button_speed_clicked("1") would, so the highlight, the clip and the
        // walking flag agree from the start.
        bt_f1.GetComponent<Image>().sprite = image_bt_clicked;
        joueur.GetComponent<Animation>().CrossFade("Vitesse1", 1);
        StaticSwitches.walking = true;
	}
	

	// Update is called once per frame
	void Update () 
	{
		
	}

    /// <summary>
    /// Puts all four speed buttons back to the plain sprite before one is highlighted, so only one
    /// shows as clicked.
    /// </summary>
    private void init_images_buttons_speed()
    {
        bt_f1.GetComponent<Image>().sprite = image_bt;
        bt_f2.GetComponent<Image>().sprite = image_bt;
        bt_f3.GetComponent<Image>().sprite = image_bt;
        bt_f4.GetComponent<Image>().sprite = image_bt;
    }

    /// <summary>
    /// Any text other than "1" to "4" falls through the switch and changes nothing. While linked to
    /// the robot, even valid speeds leave the sprites, the animation and walking untouched.
    /// </summary>
    public void button_speed_clicked(string text)
    {
        switch (text) // We do not need to worry abobut what kind of speed the player is currently in, just change it
        {
            case "1":
                if (!StaticSwitches.LinkedToRobot)
                {
                    init_images_buttons_speed();
                    bt_f1.GetComponent<Image>().sprite = image_bt_clicked;
                    joueur.GetComponent<Animation>().CrossFade("Vitesse1", 1);
                    StaticSwitches.walking = true;
                }
                break;

            case "2":
                if (!StaticSwitches.LinkedToRobot)
                {
                    init_images_buttons_speed();
                    bt_f2.GetComponent<Image>().sprite = image_bt_clicked;
                    joueur.GetComponent<Animation>().CrossFade("Vitesse2", 1);
                    StaticSwitches.walking = false;
                }
                break;

            case "3":
                if (!StaticSwitches.LinkedToRobot)
                {
                    init_images_buttons_speed();
                    bt_f3.GetComponent<Image>().sprite = image_bt_clicked;
                    joueur.GetComponent<Animation>().CrossFade("Vitesse3", 1);
                    StaticSwitches.walking = false;
                }
                break;

            case "4":
                if (!StaticSwitches.LinkedToRobot)
                {
                    init_images_buttons_speed();
                    bt_f4.GetComponent<Image>().sprite = image_bt_clicked;
                    joueur.GetComponent<Animation>().CrossFade("Vitesse4", 1);
                    StaticSwitches.walking = false;
                }
                break;
        }
    }
}
