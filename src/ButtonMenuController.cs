/*
 * Binds one UI Button to a Button_menu record: Update_Button_screen copies the record's Text to
 * the label and sets the normal color, and Button_Click flips IsOn, redraws, then reports the
 * stored parent index and button name to menu_controller. SetButtonMenu must run before either,
 * since both read my_button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMenuController : MonoBehaviour {

	public Color color_bt_on;
	public Color color_bt_off;
	public Text ButtonText;
	public InterfaceMenuController menu_controller;
	private int menu_parent;
	Button_menu my_button;

	public Button_menu get_My_Button_menu()
	{
		return my_button;
	}

	public void SetText(string text) 
	{
		ButtonText.text = text;
	}

	public void SetButtonMenu(Button_menu bt)
	{
		my_button = bt;
	}

	public void SetMenuParent(int parent) 
	{
		menu_parent = parent;
	}

	public void Update_Button_screen()
	{
		SetText(my_button.Text);
		ColorBlock colors = this.gameObject.GetComponent<Button>().colors;
		// Only main-menu and quit-menu buttons show their on state; every other type always uses
		// the off color.
		if ((my_button.Type == InterfaceMenuController.List_bt_menu.type_Menu_main) || (my_button.Type == InterfaceMenuController.List_bt_menu.type_Menu_quit))
		{
			if (my_button.IsOn)
			{
				colors.normalColor = color_bt_on;
			}
			else
			{
				colors.normalColor = color_bt_off;
			}
		}
		else
		{
			colors.normalColor = color_bt_off;
		}
		this.gameObject.GetComponent<Button>().colors = colors;
	}

	public void Button_Click()
	{
		my_button.SetIsOn(!my_button.IsOn);
		Update_Button_screen();
		menu_controller.ButtonClicked(menu_parent,my_button.Name);

	}



}
