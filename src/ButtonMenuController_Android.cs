/*
 * Drives one on-screen Android menu button from a Button_menu_Android data object. SetButtonMenu
 * must run first, because every other method reads that object. Update_Button_screen redraws the
 * label and sprite from the object's state. Button_Click toggles permanent buttons, then reports
 * the button's Name to the menu controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMenuController_Android : MonoBehaviour {
	public Sprite image_bt;
	public Sprite image_bt_clicked;
	public Text ButtonText;
	public InterfaceMenuController_Android menu_controller;
	private Button_menu_Android my_button;

	public void SetText(string text) {
		ButtonText.text = text;
		// Menu-type buttons get magenta text, and no branch sets the colour back.
		if (my_button.Type == Button_menu_Android.type_action_menu)  {
			ButtonText.color = Color.magenta;
		}
	}

	public void SetButtonMenu(Button_menu_Android bt) {
		my_button = bt;
	}

	public void Update_Button_screen() {
		SetText(my_button.Text);
		if (my_button.Type == Button_menu_Android.type_action_permanente)  {
			if (my_button.IsOn) {
				GetComponent<Image>().sprite = image_bt_clicked;
			} else {
				GetComponent<Image>().sprite = image_bt;
			}
		}
	}

	public void Button_Click() {
		if (my_button.Type == Button_menu_Android.type_action_permanente)  {
			my_button.SetIsOn(!my_button.IsOn);
			SetText(my_button.Text);
			if (my_button.IsOn) {
				GetComponent<Image>().sprite = image_bt_clicked;
			} else {
				GetComponent<Image>().sprite = image_bt;
			}
		}
		menu_controller.ButtonClicked(my_button.Name);

	}

}
