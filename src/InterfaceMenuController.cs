/*
 * Builds and runs the in-game button menus: a main menu, an animations menu and a player list used
 * to move players. Start takes component references from the local player and main camera, fills
 * three List_bt_menu collections, then Display_Menu clones a template button for each active entry
 * under the template's parent, tagging each clone so the next redraw can destroy it. ButtonClicked
 * receives a menu type and button name and routes the action to spells, animations, chat, camera
 * or DB_Centralize. Server replies feed Centralize_add_player_to_playerlist, which re-sorts the
 * local player list and redraws it, while StaticSwitches.LinkedToRobot decides which robot-only
 * buttons show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/*************************************************************************
 * Gestion de l'interface via les boutons
 * **********************************************************************/

public class InterfaceMenuController : MonoBehaviour 
{
	/// <summary>
	/// A button list that also carries a title and a menu type; buttons are looked up by Name, and
	/// the first match wins.
	/// </summary>
	public class List_bt_menu:List<Button_menu>
	{
		/// <summary>
		/// Display_Menu and Add_button_to_menu switch on these values; any other value, 3 included,
		/// falls to their default branch and uses the main template.
		/// </summary>
		public const int type_Menu_main = 1;
		public const int type_Menu_anims = 2;
		public const int type_Menu_quit = 3;
		public const int type_Menu_centralize = 4;

		private int type_menu;
		private string title = string.Empty;

		/// <summary>
		/// The label is the name plus " On" only for the main type, so "Robot" shows as "Robot On"
		/// while "Dance 1" keeps its name; the button starts off and visible.
		/// </summary>
		public void Add_bt_menu(string name, int type)
		{
			string text = name;

			if(type == type_Menu_main)
				text = text + " On";

			this.Add (new Button_menu () {
				Name = name,
				Text = text,
				IsOn = false,
				Type = type,
				Actif = true,
				Text_origine = string.Empty
			}
			);
		}

		/// <summary>
		/// Same as the two-argument form, but visibility comes from actif; init_Anims_Menu uses it
		/// to keep Jump and Wave hidden at start.
		/// </summary>
		public void Add_bt_menu(string name, int type, bool actif)
		{
			string text = name;

			if(type == type_Menu_main)
				text = text + " On";

			this.Add (new Button_menu () {
				Name = name,
				Text = text,
				IsOn = false,
				Type = type,
				Actif = actif,
				Text_origine = string.Empty
			}
			);
		}

		/// <summary>
		/// Here the label is the name unchanged and txt_origine is stored apart; IsOn is given both
		/// in the initializer and through SetIsOn before the button joins the list.
		/// </summary>
		public void Add_bt_menu(string name, string txt_origine, bool ison, int type, bool actif)
		{
			Button_menu menu_bt = new Button_menu () {
				Name = name,
				Text = name,
				IsOn = ison,
				Type = type,
				Actif = actif,
				Text_origine = txt_origine
			};

			menu_bt.SetIsOn (ison);
			this.Add (menu_bt);

		}//function

		/// <summary>
		/// A name with no button reads as off instead of failing.
		/// </summary>
		public bool Button_IsOn(string name)
		{
			bool ison = false;
			Button_menu bt = get_button(name);

			if(bt != null)
				ison = bt.IsOn;

			return ison;
		}//function


		/// <summary>
		/// Linear scan with a case-sensitive Equals, returning null on a miss; callers that
		/// dereference the result, such as MAJ_bt_seat, need the named button to have been added.
		/// </summary>
		public Button_menu get_button(string name)
		{
			foreach (Button_menu btn in this) 
			{
				if(btn.Name.Equals(name))
					return btn;
			}//foreach

			return null;
		}//function

		public void setTitle(string text)
		{
			title = text;
		}//function

		public string getTitle()
		{
			return title;
		}//function

		public void setTypeMenu(int t)
		{
			type_menu = t;
		}//function

		public int getTypeMenu()
		{
			return type_menu;
		}//function

		public void clear_menu()
		{
			this.Clear ();
		}
	}


	//les flags pour envoyer les informations sur l'etat du menu. 
	public bool Menu_Centralize_actif;
	public bool Menu_Chat_actif;
	public bool Menu_OBE_actif;
	public bool Menu_Robot_actif;
	public bool Menu_Anims_actif;
	public bool Menu_Time_actif;
	public bool Menu_Shuttle_actif;
	public bool Menu_Ray_actif;
	public bool Menu_Aura_actif;
	public bool Menu_Home_actif;

	//le player dans la scene 
	public GameObject local_player;
	public GameObject main_camera;
	public ChatController controler_chat;

	//class reference
	private obe 					classe_obe;
	private AnimsController 		classe_Anims;
	private DB_PersonalSpells_03 	classe_spells;//permet de faire apparaitre le robot et le shuttle
	private SkyboxSwitch 			classe_time;
	private PierreDeFoyer 			classe_home;
	private DB_Centralize 			classe_centralize;
	private DB_VesselSeatsManagement_02 vessel_script;

	//Les panels de l'interface
	public GameObject Panel_MenuMain;
	//Le bouton pour créer un bouton pour le menu
	public GameObject Button_Template_MenuMain;

	public GameObject Panel_MenuAnims;
	//titre du panel anims
	public Text MenuAnims_title;
	//Le bouton pour créer un bouton pour le menu des animations
	public GameObject Button_Template_MenuAnims;

	public GameObject Panel_MenuCentralize;
	//panel qui va contenir la liste de tous les joueurs acutellement connectés
	public GameObject panel_centralize_list;
	//Le bouton pour créer un bouton pour le menu centralize
	public GameObject Button_Template_MenuCentralize;

	public GameObject Panel_Chat;


	//Les boutons du menu main
	public const string Menu_Main_bt_Centralize = "Centralize";
	public const string Menu_Main_bt_Chat = "Chat";
	public const string Menu_Main_bt_OBE = "OBE";
	public const string Menu_Main_bt_Robot = "Robot";
	public const string Menu_Main_bt_Robot_seat = "Robot seat";
	public const string Menu_Main_bt_Player_Anims = "Player Anims";
	public const string Menu_Main_bt_Robot_Anims = "Robot Anims";
	public const string Menu_Main_bt_Time = "Time";
	public const string Menu_Main_bt_Shuttle = "Shuttle";
	public const string Menu_Main_bt_Shuttle_seat = "Shuttle seat";
	public const string Menu_Main_bt_Great_Shuttle_seat = "GreatShuttle seat";
	public const string Menu_Main_bt_Ray = "Ray";
	public const string Menu_Main_bt_Aura = "Aura";
	public const string Menu_Main_bt_Home = "Home";

	//les boutons du menu animations
	public const string Menu_Anims_bt_Cercle = "Cercle";
	public const string Menu_Anims_bt_Connect = "Connect";
	public const string Menu_Anims_bt_Dance_1 = "Dance 1";
	public const string Menu_Anims_bt_Dance_2 = "Dance 2";
	public const string Menu_Anims_bt_Danse_3 = "Dance 3";
	public const string Menu_Anims_bt_Double_Flip = "Double Flip";
	public const string Menu_Anims_bt_Lotus = "Lotus";
	public const string Menu_Anims_bt_Jump = "Jump";
	public const string Menu_Anims_bt_Sleep = "Sleep";
	public const string Menu_Anims_bt_Transat = "Transat";
	public const string Menu_Anims_bt_Turn = "Turn";
	public const string Menu_Anims_bt_Wave = "Wave";

	//pour connaitre le niveau courant
	string levelCod;

	//test de liste dynamique
	private List<Player> playerList = new List<Player>();

	//les listes des boutons des menus
	private List_bt_menu Menu_main = new List_bt_menu ();
	private List_bt_menu Menu_anims = new List_bt_menu ();
	private List_bt_menu Menu_centralize = new List_bt_menu ();

	// Use this for initialization
	void Start () 
	{
		// Read once here; check_player_rights relies on it during init_Main_Menu, so this line
		// must stay before that call.
		levelCod = StaticSwitches.levelCode;

		// Each of these components except SkyboxSwitch must sit on the local_player object itself,
		// since plain GetComponent does not search children.
		classe_obe 		= local_player.GetComponent<obe>();
		classe_Anims 	= local_player.GetComponent<AnimsController>();
		classe_spells 	= local_player.GetComponent<DB_PersonalSpells_03> ();
		classe_time		= main_camera.GetComponent<SkyboxSwitch>();
		classe_home		= local_player.GetComponent<PierreDeFoyer> ();
		classe_centralize = local_player.GetComponent<DB_Centralize> ();

		// The lists must be filled before Display_Menu reads them; the centralize list starts
		// empty and is drawn only when its panel opens.
		init_Main_Menu ();
		init_Anims_Menu ();
		init_Centralize_Menu ();

		//les panels doivent etre activés pour pouvoir etre parents des boutons. 
		Panel_MenuMain.SetActive (true);
		Panel_MenuAnims.SetActive (false);
		Panel_MenuCentralize.SetActive (false);
		Panel_Chat.SetActive (false);

		// Only the main and anims menus are drawn at start; the anims buttons are built even
		// though their panel was just hidden.
		Display_Menu (List_bt_menu.type_Menu_main);
		Display_Menu (List_bt_menu.type_Menu_anims);
	}//void start


	/***********************************************************************
	 * Initialisation des listes de boutons
	 * *********************************************************************/
	private void init_Anims_Menu()
	{
		// The title starts as "Player Anims"; MAJ_anims swaps it to "Robot Anims" when the player
		// is linked to a robot.
		Menu_anims.setTitle (Menu_Main_bt_Player_Anims);
		Menu_anims.setTypeMenu (List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Cercle, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Connect, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Dance_1, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Dance_2, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Danse_3, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Double_Flip, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Lotus, List_bt_menu.type_Menu_anims);
		// Jump and Wave start hidden; MAJ_bt_robot and MAJ_anims show them only while
		// StaticSwitches.LinkedToRobot is true.
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Jump, List_bt_menu.type_Menu_anims, false);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Sleep, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Transat, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Turn, List_bt_menu.type_Menu_anims);
		Menu_anims.Add_bt_menu (Menu_Anims_bt_Wave, List_bt_menu.type_Menu_anims, false);
	}//function

	private void init_Main_Menu()
	{
		Menu_main.setTitle ("Menu");
		Menu_main.setTypeMenu (List_bt_menu.type_Menu_main);

		// Passing 3 rather than type_Menu_main here only leaves the label without the " On"
		// suffix; the button is still drawn with the main template because Display_Menu uses the
		// menu's own type.
		if(Menu_Centralize_actif && check_player_rights(Menu_Main_bt_Centralize))
			Menu_main.Add_bt_menu (Menu_Main_bt_Centralize, 3);
		
		if(Menu_Chat_actif)
			Menu_main.Add_bt_menu (Menu_Main_bt_Chat, 3);
		
		if(Menu_Time_actif)
			Menu_main.Add_bt_menu (Menu_Main_bt_Time, List_bt_menu.type_Menu_anims);

		if(Menu_Anims_actif)
			Menu_main.Add_bt_menu (Menu_Main_bt_Player_Anims, 3);

		if(Menu_Robot_actif && check_player_rights(Menu_Main_bt_Robot))
		{
			Menu_main.Add_bt_menu (Menu_Main_bt_Robot, List_bt_menu.type_Menu_main);
			// Seat buttons start hidden but on, with "Seat" as their stored original text;
			// MAJ_bt_seat shows them when a seat is taken.
			Menu_main.Add_bt_menu (Menu_Main_bt_Robot_seat, "Seat", true, List_bt_menu.type_Menu_main, false);
		}//if

		if(Menu_Shuttle_actif)
		{
			Menu_main.Add_bt_menu (Menu_Main_bt_Shuttle, List_bt_menu.type_Menu_main);
			Menu_main.Add_bt_menu (Menu_Main_bt_Shuttle_seat, "Seat", true, List_bt_menu.type_Menu_main, false);
		}//if

		// Added whatever the inspector flags say, because
		// GlobalInterfaceController.MAJ_Seat_Great_Shuttle and ButtonClicked look this button up
		// by name.
		Menu_main.Add_bt_menu (Menu_Main_bt_Great_Shuttle_seat, "Seat", true, List_bt_menu.type_Menu_main, false);

		if(Menu_OBE_actif)
			Menu_main.Add_bt_menu (Menu_Main_bt_OBE, List_bt_menu.type_Menu_main);
		
		if(Menu_Ray_actif && check_player_rights(Menu_Main_bt_Ray))
			Menu_main.Add_bt_menu (Menu_Main_bt_Ray, List_bt_menu.type_Menu_main);
		
		if(Menu_Aura_actif)
			Menu_main.Add_bt_menu (Menu_Main_bt_Aura, List_bt_menu.type_Menu_main);

		if(Menu_Home_actif)
			Menu_main.Add_bt_menu (Menu_Main_bt_Home, List_bt_menu.type_Menu_anims);
	}//function

	/// <summary>
	/// Rights come from levelCod alone: "111111" grants Centralize, Robot and Ray; a code
	/// containing "01Reg" grants only Centralize, so "A01RegB" gives true for Centralize and false
	/// for Robot; every other button name returns false.
	/// </summary>
	private bool check_player_rights(string nom_bt)
	{
		switch(nom_bt)
		{
			case Menu_Main_bt_Centralize:
				if (levelCod == "111111" || levelCod.Contains ("01Reg"))
					return true;
				else
					return false;


			case Menu_Main_bt_Robot:
				if (levelCod.Equals ("111111"))
					return true;
				else
					return false;


			case Menu_Main_bt_Ray:
				if (levelCod.Equals ("111111"))
					return true;
				else
					return false;

			default:
				return false;
		}//switch
	}//function

	/// <summary>
	/// Run each time the centralize menu opens, so the button list is rebuilt from the replies that
	/// follow.
	/// </summary>
	private void init_Centralize_Menu()
	{
		Menu_centralize.Clear ();
		Menu_centralize.setTitle (Menu_Main_bt_Centralize);
		Menu_centralize.setTypeMenu (List_bt_menu.type_Menu_centralize);
	}//function

	/*********************************************************************************
	 * Fonctions relatives à la gestion de l'interface
	 * *******************************************************************************/

	//cette fonction recupere la liste des boutons du menu passé en parametre et les affiche sur l'interface
	void Display_Menu(int type_menu)
	{
		GameObject btn_template;
		List_bt_menu lst_menu;

		// Picks the list and template for the menu type; an unknown type falls back to the main
		// menu.
		switch (type_menu) 
		{
			case List_bt_menu.type_Menu_main:
				lst_menu = Menu_main; 
				btn_template = Button_Template_MenuMain;
				break;

			case List_bt_menu.type_Menu_anims:
				lst_menu = Menu_anims; 
				btn_template = Button_Template_MenuAnims;
				break;

			case List_bt_menu.type_Menu_centralize:
				lst_menu = Menu_centralize; 
				btn_template = Button_Template_MenuCentralize;

				//on agrandit le panel de contenu de la liste des alliés pour pouvoir contenir tous les boutons. 
				int nb_bt = Menu_centralize.Count;
				RectTransform rect = panel_centralize_list.GetComponent<RectTransform> ();
				// Beyond 15 buttons the list content grows to 30 units per button, so 20 players
				// give a height of 600; at 15 or fewer the current size is kept, and it is not
				// shrunk back after growing.
				if(nb_bt > 15)
					panel_centralize_list.GetComponent<RectTransform> ().sizeDelta = new Vector2 (rect.sizeDelta.x, 30 * nb_bt);

				break;
			default: 
				lst_menu = Menu_main; 
				btn_template = Button_Template_MenuMain;
				break;
		}//switch

		//on efface les boutons de menu s'il y en a
		Clear_Menu (btn_template.transform.parent.gameObject.transform);

		// The template stays hidden so only its clones appear; clearing first removes every clone
		// from the previous draw.
		btn_template.SetActive(false);

		foreach(Button_menu btn_menu in lst_menu)
		{
			// Hidden buttons stay in the list but get no clone.
			if(btn_menu.IsActif())
				Add_button_to_menu(type_menu, btn_menu);
		}//foreach

	}//function


	//cette fonction efface les boutons de l'interface
	void Clear_Menu(Transform parent)
	{
		RemoveMenuButtonsInChilds (parent);
	}//function


	//cette fonction efface recursivement les boutons du panel passé en parametre
	void RemoveMenuButtonsInChilds(Transform parent)
	{
		// Depth-first over the whole subtree, so tagged buttons nested below other children are
		// removed too; Unity's Destroy takes effect at the end of the frame, so the loop still
		// walks the same children.
		foreach (Transform child in parent) 
		{
			RemoveMenuButtonsInChilds (child);

			if(child.gameObject.tag == "Bouton_menu")
				Destroy (child.gameObject);
		}//foreach
	}//function
		
	void Add_button_to_menu(int type_menu, Button_menu button)
	{
		GameObject btn_template;

		switch (type_menu) 
		{
			case List_bt_menu.type_Menu_main:
				btn_template = Button_Template_MenuMain;
				break;

			case List_bt_menu.type_Menu_anims:
				btn_template = Button_Template_MenuAnims;
				break;

			case List_bt_menu.type_Menu_centralize:
				btn_template = Button_Template_MenuCentralize;
				break;
			default: 
				btn_template = Button_Template_MenuMain;
				break;
		}//switch

		//on fait apparaitre le proto
		GameObject new_button;

		//on clone le template
		new_button = Instantiate(btn_template);
		
		//on definit le parent et on l'active
		new_button.SetActive(true);
		// This tag is what RemoveMenuButtonsInChilds matches, so a clone without it would survive
		// redraws.
		new_button.tag = "Bouton_menu";

		ButtonMenuController btn_controller = new_button.GetComponent<ButtonMenuController> ();

		// The controller keeps the button data and its menu type; ButtonClicked expects that same
		// type as menu_parent to route the click.
		btn_controller.SetButtonMenu (button);
		btn_controller.SetMenuParent (type_menu);
		btn_controller.Update_Button_screen ();

		// The chat controller gets the Chat button's text object so it can change it later.
		if (button.Name.Equals (Menu_Main_bt_Chat))
			controler_chat.setBTChatText (btn_controller.ButtonText);

		// SetParent keeps world scale by default, which can leave an odd local scale under a
		// canvas, so the scale is reset to 1 on the next line.
		new_button.transform.SetParent (btn_template.transform.parent);

		new_button.transform.localScale = new Vector3 (1f, 1f, 1f);

	}//function

	/***************************************************************************************
	 * Fonctions relatives aux boutons
	 * *************************************************************************************/

	/*************************************************************************************************************
	 * Recupere l'événement transmis par les boutons d'interface
	 * les boutons de l'interface doivent faire apelle a cette fonction pour signifier l'activation d'un bouton
	 * *************************************************************************************************************/
	public void ButtonClicked(int menu_parent, string nom)
	{
		Debug.Log (nom + " button clicked.");

		// Main-menu buttons are routed by name; anims and centralize buttons use their name as the
		// data for the action.
		switch (menu_parent) 
		{
		case List_bt_menu.type_Menu_main:
			switch (nom)
			{
			//bouton Robot
			case Menu_Main_bt_Robot:
				// Launching the robot hides its seat button if it was showing, then MAJ_bt_robot
				// refreshes labels and redraws both menus.
				classe_spells.launch_robot ();

				if (Menu_main.get_button (Menu_Main_bt_Robot_seat).IsActif ()) 
				{
					Menu_main.get_button (Menu_Main_bt_Robot_seat).SetActif (false);
					Display_Menu (List_bt_menu.type_Menu_main);
				}

				MAJ_bt_robot ();

				break;
					
			case Menu_Main_bt_Robot_seat:
				// Unseats through the DB_SeatOnMyOwnRobot in the children of the object tagged
				// "myRobot", if one exists, then flips the seat button back to hidden and toggles
				// its on state.
				GameObject myRobot = GameObject.FindWithTag ("myRobot");

				if (myRobot != null) 
				{
					DB_SeatOnMyOwnRobot script = myRobot.GetComponentInChildren<DB_SeatOnMyOwnRobot> ();
					script.OffSeat ();
				}

				MAJ_bt_robot ();
				MAJ_bt_seat (Menu_Main_bt_Robot_seat, true);

				break;

			case Menu_Main_bt_OBE:
				// Reads the button's IsOn value at click time to choose between turning the effect
				// on or off.
				if (Menu_main.Button_IsOn (Menu_Main_bt_OBE))
					classe_obe.EtherOn ();
				else
					classe_obe.EtherOff ();
				
				break;

			case Menu_Main_bt_Player_Anims:

				if (Menu_main.get_button (Menu_Main_bt_Player_Anims).IsOn) 
				{
					classe_Anims.launch_player_anims ();
					MAJ_anims ();
					Panel_MenuAnims.SetActive (true);
				} 
				else 
				{
					Panel_MenuAnims.SetActive (false);
				}

				break;

			case Menu_Main_bt_Centralize:

				// Opening resets the list, draws it empty and asks the server for players; the
				// replies fill it in later, one player at a time, and the player camera stays off
				// while the panel is open.
				if (Menu_main.get_button (Menu_Main_bt_Centralize).IsOn) 
				{
					init_Centralize_Menu ();
					Display_Menu (List_bt_menu.type_Menu_centralize);
					launch_menu_centralize ();

					unactivate_camera_player ();
					Panel_MenuCentralize.SetActive (true);
				}
				else
				{
					activate_camera_player ();
					Panel_MenuCentralize.SetActive (false);
				}
				break;

			case Menu_Main_bt_Chat:

				if (Menu_main.get_button (Menu_Main_bt_Chat).IsOn) 
				{
					Panel_Chat.SetActive (true);
					controler_chat.initButtonChatColor ();
				}
				else
				{
					Panel_Chat.SetActive (false);
					controler_chat.initButtonChatColor ();
					controler_chat.desactiver_msg_chat ();
				}

				break;

			//bouton Time
			case Menu_Main_bt_Time:
				classe_time.launch_time ();
				break;

			case Menu_Main_bt_Shuttle:
				classe_spells.launch_shuttle ();

				// Same pattern as the robot button, without the robot label refresh.
				if (Menu_main.get_button (Menu_Main_bt_Shuttle_seat).IsActif ()) 
				{
					Menu_main.get_button (Menu_Main_bt_Shuttle_seat).SetActif (false);
					Display_Menu (List_bt_menu.type_Menu_main);
				}
				break;

			case Menu_Main_bt_Shuttle_seat:
				GameObject myShuttle = GameObject.FindWithTag ("myShuttle");

				if (myShuttle != null) 
				{
					DB_SeatOnMyOwnShuttle script = myShuttle.GetComponentInChildren<DB_SeatOnMyOwnShuttle> ();
					script.OffSeat ();
				}					

				MAJ_bt_seat (Menu_Main_bt_Shuttle_seat, true);
				break;

			//bouton Ray
			case Menu_Main_bt_Ray:
				classe_spells.launch_ray ();
				break;

			//bouton Aura
			case Menu_Main_bt_Aura:
				classe_spells.launch_aura ();
				break;

			//bouton Home
			case Menu_Main_bt_Home:
				classe_home.launch_home ();
				break;

			case Menu_Main_bt_Great_Shuttle_seat:
				// vessel_script is set through setVesselScript; when it is null nothing is
				// unseated but the button is still toggled.
				if (vessel_script != null) 
					vessel_script.OffSeat ();

				MAJ_bt_seat (Menu_Main_bt_Great_Shuttle_seat, true);
				break;
			}//switch

			break;

		//si le bouton appartient au menu des animaitons
		case List_bt_menu.type_Menu_anims:

			// The button's name is passed as the animation name.
			classe_Anims.launch_anim (nom);
			break;

		//si le bouton appartient au menu centralize
		case List_bt_menu.type_Menu_centralize:
			// The button's name is the username; the first player with that name is sent, or null
			// when none matches.
			Player playerSelected = get_player_in_list (nom);
			classe_centralize.PrepareTransfert (playerSelected);
						
			break;
		}//switch (menu_parent)

	}//function

	public void MAJ_bt_robot()
	{
		Button_menu bt_PlAnims = Menu_main.get_button (Menu_Main_bt_Player_Anims);

		// Both branches redraw both menus; the flag picks the label of the anims button and
		// whether Jump and Wave show.
		if(StaticSwitches.LinkedToRobot)
		{
			if (bt_PlAnims != null) bt_PlAnims.SetText (Menu_Main_bt_Robot_Anims);
			Menu_anims.get_button (Menu_Anims_bt_Jump).SetActif(true);
			Menu_anims.get_button (Menu_Anims_bt_Wave).SetActif(true);

			Display_Menu (List_bt_menu.type_Menu_anims);
			Display_Menu (List_bt_menu.type_Menu_main);
		}
		else
		{
			if (bt_PlAnims != null) bt_PlAnims.SetText (Menu_Main_bt_Player_Anims);
			Menu_anims.get_button (Menu_Anims_bt_Jump).SetActif(false);
			Menu_anims.get_button (Menu_Anims_bt_Wave).SetActif(false);

			Display_Menu (List_bt_menu.type_Menu_anims);
			Display_Menu (List_bt_menu.type_Menu_main);
		}//if
	}//function

	/// <summary>
	/// Changes the title and Jump/Wave visibility without redrawing, so the drawn anims buttons
	/// only change at the next Display_Menu.
	/// </summary>
	public void MAJ_anims()
	{
		Button_menu bt_Jump = Menu_anims.get_button (Menu_Anims_bt_Jump);
		Button_menu bt_Wave = Menu_anims.get_button (Menu_Anims_bt_Wave);

		if(StaticSwitches.LinkedToRobot)
		{		
			Menu_anims.setTitle (Menu_Main_bt_Robot_Anims);
			MenuAnims_title.text = Menu_Main_bt_Robot_Anims;

			bt_Jump.SetActif (true);
			bt_Wave.SetActif (true);

		}
		else
		{
			Menu_anims.setTitle (Menu_Main_bt_Player_Anims);
			MenuAnims_title.text = Menu_Main_bt_Player_Anims;

			bt_Jump.SetActif (false);
			bt_Wave.SetActif (false);

		}//if
	}//function


	/// <summary>
	/// Always flips visibility and, when changer_etat is true, also the on state: a seat taken
	/// (false) shows the hidden button, and a click on it (true) hides it again and toggles IsOn;
	/// the name must exist in the main menu.
	/// </summary>
	public void MAJ_bt_seat(string name, bool changer_etat)
	{
		Button_menu bt_seat = Menu_main.get_button (name);

		bt_seat.SetActif(!bt_seat.IsActif());

		if(changer_etat)
			bt_seat.SetIsOn(!bt_seat.IsOn);

		Display_Menu (List_bt_menu.type_Menu_main);
	}//function

	public void setVesselScript(DB_VesselSeatsManagement_02 vessel_script)
	{
		this.vessel_script = vessel_script;
	}//function

	private void launch_menu_centralize()
	{
		// Cleared before the request so the replies to it build a fresh list.
		playerList.Clear ();
        //on demande au serveur la liste des joueurs connectés
        classe_centralize.AskOnGamePlayers();
	}//function

	/// <summary>
	/// Each server reply adds one player, re-sorts the whole list by username and redraws it, so n
	/// replies cause n redraws; duplicate usernames both appear, but a click on either selects the
	/// first.
	/// </summary>
	public void Centralize_add_player_to_playerlist(string user, string sfs_id, string room_id)
	{
		//on cree l'objet player
		Player new_player = new Player ();
		new_player.username = user;
		new_player.sfs_ID = sfs_id;
		new_player.room_ID = room_id;

		//ajoute un cote client le nouveau player à la liste
		playerList.Add (new_player);

		//On ordonne la liste par nom des joueurs
		playerList = playerList.OrderBy (un_player => un_player.username).ToList ();
		
		MAJ_Menu_centralize ();
	}//function

	private void MAJ_Menu_centralize()
	{
		Menu_centralize.Clear ();

		//maintenant on fais correspondre avec la liste des Bt_menu
		foreach (Player playerOnList in playerList) 
		{
			// The anims type keeps the label as the bare username, with no " On" suffix.
			Menu_centralize.Add_bt_menu (playerOnList.username, List_bt_menu.type_Menu_anims);
		}//foreach

		//on construit l'affichage de tous les boutons correspondant aux joueurs en ligne. 
		Display_Menu (List_bt_menu.type_Menu_centralize);

	}//function


	private Player get_player_in_list(string nom)
	{
		foreach (Player un_player in playerList) 
		{
			if (nom.Equals (un_player.username))
				return un_player;
		}//foreach

		//if not founded
		return null;
	}//function

	/// <summary>
	/// Toggles only the WowCamera_003 component on the main camera; the centralize menu turns it
	/// off while its panel is open.
	/// </summary>
	public void activate_camera_player()
	{
		main_camera.GetComponent<WowCamera_003> ().enabled = true;
	}//funciton


	public void unactivate_camera_player()
	{
		main_camera.GetComponent<WowCamera_003> ().enabled = false;
	}//funciton

}//class InterfaceMenu
