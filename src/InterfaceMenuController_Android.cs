/*
 * Builds and drives the mobile in-game menu. Start fills four List_bt_menu button lists (main,
 * anims, quit, centralize), filtered by inspector flags and the level code, then hides the menu
 * and shows the joystick. Display_Menu destroys the previous tagged button clones, sizes the
 * frame, records the list's menu type in Current_Menu and clones Button_Template once per active
 * entry. ButtonClicked receives only a button name and routes it by Current_Menu: it either
 * launches an action on a player or camera component and closes the menu, or switches to another
 * list. The centralize list is rebuilt as player names arrive from classe_centralize while that
 * menu is open.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class InterfaceMenuController_Android : MonoBehaviour
{
    #region Variables private public etc
    /// <summary>
    /// Looked up on this same GameObject in Start; it receives the menu and joystick on/off state
    /// and the camera calls.
    /// </summary>
    private InterfaceGlobalController interface_globale;

    public GameObject Button_Template;
    public GameObject PanelMenu;
    public GameObject PanelJoystick;
    public Animator MenuPanelAnim;
    public GameObject bt_main_menu;
    public GameObject bt_joystick;
    public Text menu_title;
    public GameObject MenuFrame;
    public GameObject Scrollview;
    private string levelCod;

    public Sprite image_bt; // images of buttons = ui_bt_5 and ui_bt_5_clicked
    public Sprite image_bt_clicked;

    /// <summary>
    /// local_player and main_camera must be assigned before Start, which reads the action
    /// components from them.
    /// </summary>
    public GameObject local_player;
    public GameObject main_camera;
    private obe classe_obe;
    private AnimsController classe_Anims;
    private DB_PersonalSpells_03 classe_spells;
    private SkyboxSwitch classe_time;
    private PierreDeFoyer classe_home;
    /// <summary>
    /// Stays null until setVesselScript is called; a GreatShuttle seat click skips OffSeat while it
    /// is null.
    /// </summary>
    private DB_VesselSeatsManagement_02 vessel_script;
    private DB_Centralize classe_centralize;
    /// <summary>
    /// Players reported for the centralize menu. The list is cleared each time that menu is
    /// requested and kept sorted by username.
    /// </summary>
    List<Player> playerList = new List<Player>();

    /// <summary>
    /// Each list keeps its Button_menu_Android entries across displays, so on state, labels and
    /// active flags survive closing and reopening the menu.
    /// </summary>
    List_bt_menu Menu_main = new List_bt_menu();
    List_bt_menu Menu_anims = new List_bt_menu();
    List_bt_menu Menu_quit = new List_bt_menu();
    List_bt_menu Menu_centralize = new List_bt_menu();

    /// <summary>
    /// These flags are read only while Start builds the main menu, so changing them afterwards does
    /// not add or remove buttons.
    /// </summary>
    public bool Menu_Centralize_actif;
    public bool Menu_OBE_actif;
    public bool Menu_Robot_actif;
    public bool Menu_Anims_actif;
    public bool Menu_Time_actif;
    public bool Menu_Shuttle_actif;
    public bool Menu_Ray_actif;
    public bool Menu_Aura_actif;
    public bool Menu_Home_actif;


    /// <summary>
    /// Type constant of the list on screen; it selects the branch in ButtonClicked. It is 0 until
    /// the first Display_Menu, and 0 matches no branch.
    /// </summary>
    private int Current_Menu;

    // Menu MAIN
    const string Menu_Main_bt_Centralize = "Centralize";
    /// <summary>
    /// Button names double as the keys ButtonClicked switches on, so each must match its case label
    /// and be unique within its own list.
    /// </summary>
    const string Menu_Main_bt_OBE = "OBE";
    const string Menu_Main_bt_Robot = "Robot";
    public const string Menu_Main_bt_Robot_seat = "Robot seat";
    const string Menu_Main_bt_Player_Anims = "Player Anims";
    const string Menu_Main_bt_Robot_Anims = "Robot Anims";
    const string Menu_Main_bt_Time = "Time";
    const string Menu_Main_bt_Shuttle = "Shuttle";
    public const string Menu_Main_bt_Shuttle_seat = "Shuttle seat";
    public const string Menu_Main_bt_Great_Shuttle_seat = "GreatShuttle seat";
    const string Menu_Main_bt_Ray = "Ray";
    const string Menu_Main_bt_Aura = "Aura";
    const string Menu_Main_bt_Home = "Home";
    const string Menu_Main_bt_Quit_Game = "Quit Game";

    // Menu Anims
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
    /// <summary>
    /// Equals the literal "Main Menu" that the anims and centralize branches of ButtonClicked
    /// match.
    /// </summary>
    public const string Menu_Anims_bt_Main_Menu = "Main Menu";

    // Menu Quit
    const string Menu_Quit_bt_Cancel = "Cancel";
    const string Menu_Quit_bt_Confirm = "Confirm";

    // Menu Centralize
    public const string Menu_Centralize_bt_Main_Menu = "Main Menu";

    #endregion

    #region Initialisation

    void Start()
    {
        // Must be read before init_Main_Menu, which filters buttons by this level code.
        levelCod = StaticSwitches.levelCode;
        interface_globale = this.gameObject.GetComponent<InterfaceGlobalController>();
        classe_obe = local_player.GetComponent<obe>();
        classe_Anims = local_player.GetComponent<AnimsController>();
        classe_spells = local_player.GetComponent<DB_PersonalSpells_03>();
        classe_time = main_camera.GetComponent<SkyboxSwitch>();
        classe_home = local_player.GetComponent<PierreDeFoyer>();
        classe_centralize = local_player.GetComponent<DB_Centralize>();
        // The lists are built once here; only the centralize list is rebuilt later.
        init_Main_Menu();
        init_Anims_Menu();
        init_Quit_Menu();
        init_Centralize_Menu();
        // The menu starts hidden and the joystick shown, so the first Menu_Button_Click opens the
        // main menu.
        PanelMenu.SetActive(false);
        ouvrir_joystick();
    }

    #endregion

    #region gestion code

    private void Clear_Menu()
    {
        RemoveMenuButtonsInChilds(PanelMenu.transform);
    }

    /// <summary>
    /// Walks the whole hierarchy depth first and destroys every descendant tagged Bouton_menu,
    /// which is the tag given to each clone; objects with any other tag stay.
    /// </summary>
    private void RemoveMenuButtonsInChilds(Transform parent)
    {
        foreach (Transform child in parent)
        {
            RemoveMenuButtonsInChilds(child);
            if (child.gameObject.tag == "Bouton_menu")
            {
                Destroy(child.gameObject);
            }
        }
    }

    private void init_Anims_Menu()
    {
        // When clicked, every anims entry except Main Menu is passed by its name to launch_anim.
        Menu_anims.setTitle(Menu_Main_bt_Player_Anims);
        Menu_anims.setTypeMenu(List_bt_menu.type_Menu_anims);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Cercle, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Connect, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Dance_1, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Dance_2, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Danse_3, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Double_Flip, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Lotus, Button_menu_Android.type_action_temporaire);
        // Jump and Wave start hidden; MAJ_anims shows them only while the player is linked to the
        // robot.
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Jump, Button_menu_Android.type_action_temporaire, false);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Sleep, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Transat, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Turn, Button_menu_Android.type_action_temporaire);
        Menu_anims.Add_bt_menu(Menu_Anims_bt_Wave, Button_menu_Android.type_action_temporaire, false);
        Menu_anims.Add_bt_menu("Main Menu", Button_menu_Android.type_action_menu);
    }

    private void init_Main_Menu()
    {
        Menu_main.setTitle("Menu");
        Menu_main.setTypeMenu(List_bt_menu.type_Menu_main);
        if (Menu_Centralize_actif)
        {
            // Centralize is offered only for the level code "111111" or any code containing
            // "01Reg"; Robot and Ray below need exactly "111111".
            if (levelCod == "111111" || levelCod.Contains("01Reg"))
            {
                Menu_main.Add_bt_menu(Menu_Main_bt_Centralize, Button_menu_Android.type_action_temporaire);
            }
          
        }
        if (Menu_Robot_actif && levelCod.Equals("111111"))
        {
            Menu_main.Add_bt_menu(Menu_Main_bt_Robot, Button_menu_Android.type_action_permanente);
            // Seat buttons use the five-argument overload, so the label equals the name with no "
            // On" suffix and Text_origine is "Seat". They start inactive, so they hold a slot in
            // the list but are not drawn until MAJ_bt_seat shows them.
            Menu_main.Add_bt_menu(Menu_Main_bt_Robot_seat, "Seat", true, Button_menu_Android.type_action_permanente, false);
        }
        if (Menu_Shuttle_actif)
        {
            Menu_main.Add_bt_menu(Menu_Main_bt_Shuttle, Button_menu_Android.type_action_permanente);
            Menu_main.Add_bt_menu(Menu_Main_bt_Shuttle_seat, "Seat", true, Button_menu_Android.type_action_permanente, false);
        }
        // Added whatever the flags are, and inactive; only MAJ_bt_seat makes it visible.
        Menu_main.Add_bt_menu(Menu_Main_bt_Great_Shuttle_seat, "Seat", true, Button_menu_Android.type_action_permanente, false);
        if (Menu_Anims_actif)
        {
            Menu_main.Add_bt_menu(Menu_Main_bt_Player_Anims, Button_menu_Android.type_action_temporaire);
        }
        if (Menu_Aura_actif)
        {
            Menu_main.Add_bt_menu(Menu_Main_bt_Aura, Button_menu_Android.type_action_permanente);
        }
        if (Menu_OBE_actif)
        {
            Menu_main.Add_bt_menu(Menu_Main_bt_OBE, Button_menu_Android.type_action_permanente);
        }
        if (Menu_Time_actif)
        {
            Menu_main.Add_bt_menu(Menu_Main_bt_Time, Button_menu_Android.type_action_temporaire);
        }
        if (Menu_Ray_actif && levelCod.Equals("111111"))
        {
            Menu_main.Add_bt_menu(Menu_Main_bt_Ray, Button_menu_Android.type_action_permanente);
        }
        if (Menu_Home_actif)
        {
            Menu_main.Add_bt_menu(Menu_Main_bt_Home, Button_menu_Android.type_action_temporaire);
        }
        // Always added last, so the quit entry ends every main menu.
        Menu_main.Add_bt_menu(Menu_Main_bt_Quit_Game, Button_menu_Android.type_action_menu);
    }

    private void init_Quit_Menu()
    {
        Menu_quit.setTitle("Quit ?");
        Menu_quit.setTypeMenu(List_bt_menu.type_Menu_quit);
        Menu_quit.Add_bt_menu(Menu_Quit_bt_Cancel, Button_menu_Android.type_action_temporaire);
        Menu_quit.Add_bt_menu(Menu_Quit_bt_Confirm, Button_menu_Android.type_action_menu);
    }

    private void init_Centralize_Menu()
    {
        // Clearing first lets this run on every Centralize click without piling up entries.
        Menu_centralize.Clear();
        Menu_centralize.setTitle(Menu_Main_bt_Centralize);
        Menu_centralize.setTypeMenu(List_bt_menu.type_Menu_centralize);
        Menu_centralize.Add_bt_menu(Menu_Centralize_bt_Main_Menu, Button_menu_Android.type_action_menu);
    }

    /// <summary>
    /// Order matters: old clones are removed first, the layout is sized from the new list,
    /// Current_Menu is switched so the next click is routed to this list's branch, and the scroll
    /// view returns to the top.
    /// </summary>
    private void Display_Menu(List_bt_menu list_bt_menu)
    {
        Clear_Menu();
        Dimension_menu(list_bt_menu);
        Current_Menu = list_bt_menu.getTypeMenu();
        Create_screen_menu(list_bt_menu);
        Reset_scrollview_position();
    }

    private void Reset_scrollview_position()
    {
        ScrollRect my_scroll = Scrollview.GetComponent<ScrollRect>();
        // In ScrollRect normalized coordinates y = 1 is the top, so the list shows from its first
        // button.
        my_scroll.normalizedPosition = new Vector2(0, 1);
    }

    private void Dimension_menu(List_bt_menu list_bt_menu)
    {
        // cette méthode dimensionne le menu selon le nb de boutons
        // Only the shown buttons count; inactive ones get no clone.
        int nb = list_bt_menu.FindAll(bt => bt.IsActif()).Count;
        // Example: with a template 40 units high and 8 active buttons, nb is capped to 6. The
        // frame's minHeight becomes (40 + 7) * 6 = 282 and the scroll view height (40 + 20) * 6 =
        // 360; the remaining buttons are reached by scrolling.
        if (nb > 6)
        {
            nb = 6; // pas plus de 6 bts à l'écran, le reste défile
        }
        float bt_height = Button_Template.GetComponent<RectTransform>().sizeDelta.y;
        float frame_height = (bt_height + 7) * nb;
        float scroll_view_height = (bt_height + 20) * nb;
        LayoutElement lo_element = MenuFrame.GetComponent<LayoutElement>();
        lo_element.minHeight = frame_height;
        RectTransform scrolview_size = Scrollview.GetComponent<RectTransform>();
        scrolview_size.sizeDelta = new Vector2(scrolview_size.sizeDelta.x, scroll_view_height);

    }

    private void Create_screen_menu(List_bt_menu list)
    {
        menu_title.text = list.getTitle();
        // The template is hidden so only the clones show; Add_button_to_screen_menu still
        // instantiates it and activates each copy itself.
        Button_Template.SetActive(false); // attention si on utilise encore ce template par la suite !!
        // The foreach casts each element to Button_menu_Android. Entries with IsActif false keep
        // their place in the list but get no clone.
        foreach (Button_menu_Android bt in list)
        {
            if (bt.IsActif())
            {
                Add_button_to_screen_menu(bt);
            }
        }
    }

    private void Add_button_to_screen_menu(Button_menu_Android button)
    {
        GameObject new_bt = Instantiate(Button_Template);
        new_bt.SetActive(true);
        // This tag lets RemoveMenuButtonsInChilds find and destroy the clone on the next display.
        new_bt.tag = "Bouton_menu";
        ButtonMenuController_Android bmc = new_bt.GetComponent<ButtonMenuController_Android>();
        bmc.SetButtonMenu(button);
        bmc.Update_Button_screen();
        // Parenting to the template's parent puts the clones in the same layout. SetParent keeps
        // world scale by default, so local scale is reset to 1 afterwards.
        new_bt.transform.SetParent(Button_Template.transform.parent);
        new_bt.transform.localScale = new Vector3(1, 1, 1);
    }


    private void MAJ_bt_robot()
    {
        // Returns early when anims are disabled in the inspector and the button does not exist.
        Button_menu_Android bt_anims = Menu_main.get_button(Menu_Main_bt_Player_Anims);
        if (bt_anims == null)
        {
            return;
        }
        // Example: with the Robot entry on, the anims entry's label becomes "Robot Anims". Its
        // Name stays "Player Anims", so ButtonClicked still routes it by that name.
        if (Menu_main.Button_IsOn(Menu_Main_bt_Robot))
        {
            bt_anims.SetText(Menu_Main_bt_Robot_Anims);
        }
        else
        {
            bt_anims.SetText(Menu_Main_bt_Player_Anims);
        }
    }

    private void MAJ_anims()
    {
        Button_menu_Android bt_jump = Menu_anims.get_button(Menu_Anims_bt_Jump);
        Button_menu_Android bt_wave = Menu_anims.get_button(Menu_Anims_bt_Wave);
        // Jump and Wave are shown only while the player is linked to the robot, and the list title
        // follows the same switch.
        if (StaticSwitches.LinkedToRobot)
        {
            Menu_anims.setTitle(Menu_Main_bt_Robot_Anims);
            bt_jump.SetActif(true);
            bt_wave.SetActif(true);
        }
        else
        {
            Menu_anims.setTitle(Menu_Main_bt_Player_Anims);
            bt_jump.SetActif(false);
            bt_wave.SetActif(false);
        }
    }

    /// <summary>
    /// Toggles the named main-menu entry between shown and hidden and, when changer_etat is true,
    /// also flips its IsOn. The name must exist in Menu_main, otherwise get_button returns null and
    /// the next line throws. Robot seat, for instance, exists only when Menu_Robot_actif is set and
    /// the level code is "111111".
    /// </summary>
    public void MAJ_bt_seat(string name, bool changer_etat)
    {
        Button_menu_Android bt_seat_offseat = Menu_main.get_button(name);
        bt_seat_offseat.SetActif(!bt_seat_offseat.IsActif()); 
        if (changer_etat)
        {
            bt_seat_offseat.SetIsOn(!bt_seat_offseat.IsOn); 
        }
    }

    public void setVesselScript(DB_VesselSeatsManagement_02 vessel_script)
    {
        this.vessel_script = vessel_script;
    }

    /// <summary>
    /// The list is emptied before the request, so the menu is rebuilt only from replies that come
    /// in after this call through Centralize_add_player_to_playerlist.
    /// </summary>
    private void launch_menu_centralize()
    {
        playerList.Clear(); //on vide la liste première
        classe_centralize.AskOnGamePlayers(); // pour demander tous les joueurs en jeu
    }

    public void Centralize_add_player_to_playerlist(string user, string sfs_id, string room_id)
    {
        // Replies are dropped while the menu is closed or showing another list, including when the
        // menu is closed before all answers arrive.
        if ((menu_ouvert()) && (Current_Menu == List_bt_menu.type_Menu_centralize))
        {
            playerList.Add(new Player { username = user, sfs_ID = sfs_id, room_ID = room_id });
            // Re-sorting on each arrival keeps the buttons alphabetical. OrderBy is stable, so
            // equal usernames keep their arrival order. Each reply redraws the whole menu.
            playerList = playerList.OrderBy(un_player => un_player.username).ToList();
            MAJ_Menu_centralize();
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch with one temporary-action button per player and Main Menu
    /// last, then redisplays it, which also resets the scroll to the top.
    /// </summary>
    private void MAJ_Menu_centralize()
    {
        Menu_centralize.Clear();
        foreach (Player unPlayer in playerList)
        {
            Menu_centralize.Add_bt_menu(unPlayer.username, Button_menu_Android.type_action_temporaire);
        }
        Menu_centralize.Add_bt_menu("Main Menu", Button_menu_Android.type_action_menu);
        Display_Menu(Menu_centralize);
    }

    /// <summary>
    /// Linear search returning the first player whose username equals nom, or null when none does.
    /// With duplicate usernames the earlier one in sorted order wins.
    /// </summary>
    private Player get_player_in_list(string nom)
    {
        foreach (Player monPlayer in playerList)
        {
            if (nom.Equals(monPlayer.username))
            {
                return monPlayer;
            }
        }
        return null;
    }


    #endregion

    #region MAIN controllers

    public void activate_camera_player()
    {
        interface_globale.activate_camera_player();
    }

    public void unactivate_camera_player()
    {
        interface_globale.unactivate_camera_player();
    }


    /// <summary>
    /// Called with the clicked button's Name only. Current_Menu decides which list the name belongs
    /// to, so names only need to be unique inside one list.
    /// </summary>
    public void ButtonClicked(string nom)
    {
        Debug.Log(nom + " button clicked.");
        switch (Current_Menu)
        {
            case List_bt_menu.type_Menu_main: // on est dans le menu main et on a cliqué sur menu_main, on ferme le menu et on lance le bt sélectionné
                switch (nom)
                {
                    // The centralize list is shown at once with only Main Menu, and player buttons
                    // appear as replies come in. Display_Menu runs before the request, so
                    // Current_Menu already equals type_Menu_centralize when replies are checked.
                    case Menu_Main_bt_Centralize:
                        init_Centralize_Menu();
                        Display_Menu(Menu_centralize);
                        launch_menu_centralize();
                        break;
                    case Menu_Main_bt_OBE:
                        // Reads the OBE entry's IsOn as it stands when this branch runs, and turns
                        // ether on or off to match.
                        if (Menu_main.Button_IsOn(Menu_Main_bt_OBE))
                        {
                            classe_obe.EtherOn();
                        }
                        else
                        {
                            classe_obe.EtherOff();
                        }
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Robot:
                        classe_spells.launch_robot();
                        MAJ_bt_robot();
                        if (Menu_main.get_button(Menu_Main_bt_Robot_seat).IsActif()) //pour enlever le bt robot quand il n'est pas actif, mais pas sa position pour ne pas le déplacer dans le menu !!
                        {
                            Menu_main.get_button(Menu_Main_bt_Robot_seat).SetActif(false);
                        }
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Robot_seat:
                        // Detaches locally only when the robot is found. MAJ_bt_seat then hides
                        // this entry and flips its on state whether or not the robot was found.
                        GameObject my_robot = GameObject.FindWithTag("myRobot");
                        if (my_robot != null)
                        {
                            DB_SeatOnMyOwnRobot classe_seat_robot = my_robot.GetComponentInChildren<DB_SeatOnMyOwnRobot>();
                            classe_seat_robot.OffSeat(); // on détache le joueur du siège instantanément cote client avant d'envoyer au serveur
                        }
                        MAJ_bt_seat(Menu_Main_bt_Robot_seat, true); // on envoie au serveur la demande de détachement du siège et on remet le boutton à off comme côté serveur !!
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Player_Anims: // comme on est en mobile on reste dans le menu + on affiche le sous_menu d'anim
                        classe_Anims.launch_player_anims();
                        // MAJ_anims must run before Display_Menu so the title and the Jump and
                        // Wave entries match the robot link when the list is drawn.
                        MAJ_anims();                        
                        Display_Menu(Menu_anims);
                        break;
                    case Menu_Main_bt_Time:
                        // Time is the only main-menu action here that leaves the menu open on the
                        // main list.
                        classe_time.launch_time();
                        break;
                    case Menu_Main_bt_Shuttle:
                        classe_spells.launch_shuttle();
                        if (Menu_main.get_button(Menu_Main_bt_Shuttle_seat).IsActif()) //pour enlever le bt seat quand il n'est pas actif, mais pas sa position pour ne pas le déplacer dans le menu !!
                        {
                            Menu_main.get_button(Menu_Main_bt_Shuttle_seat).SetActif(false);
                        }
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Shuttle_seat:
                        GameObject my_shuttle = GameObject.FindWithTag("myShuttle");
                        if (my_shuttle != null)
                        {
                            DB_SeatOnMyOwnShuttle classe_seat_shuttle = my_shuttle.GetComponentInChildren<DB_SeatOnMyOwnShuttle>();
                            classe_seat_shuttle.OffSeat(); // on détache le joueur du siège instantanément cote client avant d'envoyer au serveur
                        }
                        MAJ_bt_seat(Menu_Main_bt_Shuttle_seat, true); // on envoie au serveur la demande de détachement du siège et on remet le boutton à off comme côté serveur !!
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Ray:
                        classe_spells.launch_ray();
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Aura:
                        classe_spells.launch_aura();
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Home:
                        classe_home.launch_home();
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Great_Shuttle_seat:
                        // Without a registered vessel script, only the button is toggled.
                        if (vessel_script != null)
                        {
                            vessel_script.OffSeat();
                        }
                        MAJ_bt_seat(Menu_Main_bt_Great_Shuttle_seat, true); // on envoie au serveur la demande de détachement du siège et on remet le boutton à off comme côté serveur !!
                        fermer_menu();
                        break;
                    case Menu_Main_bt_Quit_Game: // affiche le menu quit game pour confirmation
                        Display_Menu(Menu_quit);
                        break;
                    // Names with no case here are ignored, and the menu stays as it is.
                    default:
                        break;
                }
                break;
            case List_bt_menu.type_Menu_anims: // on est dans le menu anim et on a cliqué sur un bouton anim qu'on lance en fermant le menu, ou sur le bouton main_menu et on revient au menu main
                switch (nom)
                {
                    case "Main Menu":
                        Display_Menu(Menu_main);
                        break;
                    default:
                        // nom is the entry's Name, for example "Dance 1", passed unchanged to the
                        // animation controller.
                        classe_Anims.launch_anim(nom);
                        fermer_menu();
                        break;
                }
                break;
            case List_bt_menu.type_Menu_quit: // on affiche le menu quit et on a cliqué sur annuler ou confirmer
                switch (nom)
                {
                    case Menu_Quit_bt_Cancel:
                        fermer_menu();
                        break;
                    case Menu_Quit_bt_Confirm:
                        // Application.Quit has no effect in the Unity editor; in a built player it
                        // ends the application.
                        Application.Quit();
                        break;
                }
                break;
            case List_bt_menu.type_Menu_centralize: // on affiche le menu centralize et on a cliqué sur un nom de player donc on prépare tout pour le transfert sur cette room et on envoie la requete goToRoom via classe centralize
                switch (nom)
                {
                    case "Main Menu":
                        Display_Menu(Menu_main);
                        break;
                    default:
                        // The "Main Menu" case is tested first, so that label always returns to
                        // the main menu. Any other name is looked up among the reported players,
                        // and the result goes to PrepareTransfert; it is null when no player
                        // matches.
                        Player p = get_player_in_list(nom);
                        classe_centralize.PrepareTransfert(p); 
                        break;
                }
                break;
        }

    }
    #endregion

    #region Actions controller

    /// <summary>
    /// Also resets Current_Menu to the main type, which matches ouvrir_menu always starting from
    /// the main list; an open sub-menu is not remembered.
    /// </summary>
    public void fermer_menu()
    {
        interface_globale.set_menu_on(false);
        bt_main_menu.GetComponent<Image>().sprite = image_bt; 
        MenuPanelAnim.SetBool("menuOpen", false);
        PanelMenu.SetActive(false);
        Current_Menu = Menu_main.getTypeMenu(); //on remet en main menu et au prochain clic on affichera le menu main
    }

    private bool menu_ouvert()
    {
        // activeSelf reflects only the panel's own flag, not whether its parents are active.
        return PanelMenu.activeSelf;
    }

    /// <summary>
    /// Each opening rebuilds the main list from Menu_main, so entry changes made while the menu was
    /// closed, such as seat toggles, show up here.
    /// </summary>
    public void ouvrir_menu()
    {
        interface_globale.set_menu_on(true);
         bt_main_menu.GetComponent<Image>().sprite = image_bt_clicked; 
        PanelMenu.SetActive(true);
        Display_Menu(Menu_main);
        MenuPanelAnim.SetBool("menuOpen", true);
    }

    /// <summary>
    /// Joystick state lives in three places: the panel, interface_globale and the button sprite.
    /// ouvrir_joystick and fermer_joystick keep them in step.
    /// </summary>
    public void ouvrir_joystick()
    {
        PanelJoystick.SetActive(true);
        interface_globale.set_joystick_on(true);
        bt_joystick.GetComponent<Image>().sprite = image_bt_clicked;
    }

    public void fermer_joystick()
    {
        PanelJoystick.SetActive(false);
        interface_globale.set_joystick_on(false);
        bt_joystick.GetComponent<Image>().sprite = image_bt;
    }

    #endregion

    #region buttonCliked

    /// <summary>
    /// Toggle for the menu button: an open panel closes, and a closed panel opens on the main list.
    /// </summary>
    public void Menu_Button_Click()
    {
        if (PanelMenu.active)
        {
            fermer_menu();
        }
        else
        {
            ouvrir_menu();
        }
    }

    /// <summary>
    /// The same toggle for the joystick panel, which Start leaves open.
    /// </summary>
    public void Jojstick_Button_Click()
    {
        if (PanelJoystick.active)
        {
            fermer_joystick();
        }
        else
        {
            ouvrir_joystick();
        }
    }
    #endregion
    /// <summary>
    /// A List of button entries with a menu type and a title. The type constants 1 to 4 identify
    /// the four menus and are the values Current_Menu holds.
    /// </summary>
    private class List_bt_menu : List<Button_menu_Android>
    {
        public const int type_Menu_main = 1;
        public const int type_Menu_anims = 2;
        public const int type_Menu_quit = 3;
        public const int type_Menu_centralize = 4;
        private int type_menu;
        string title = System.String.Empty;

        /// <summary>
        /// Appends " On" to the label only when type equals type_Menu_main (1). Each entry added
        /// this way starts off and shown, with an empty Text_origine.
        /// </summary>
        public void Add_bt_menu(string name, int type)
        {
            string my_text = name;
            if (type == type_Menu_main)
            {
                my_text = my_text + " On";
            }
            Add(new Button_menu_Android { Name = name, Text = my_text, IsOn = false, Type = type, Actif = true, Text_origine = System.String.Empty });
        }

        /// <summary>
        /// Same as the two-argument overload, but lets the entry start hidden, as Jump and Wave do.
        /// </summary>
        public void Add_bt_menu(string name, int type, bool actif)
        {
            string my_text = name;
            if (type == type_Menu_main)
            {
                my_text = my_text + " On";
            }
            Add(new Button_menu_Android { Name = name, Text = my_text, IsOn = false, Type = type, Actif = actif, Text_origine = System.String.Empty });
        }

        /// <summary>
        /// The label equals name with no suffix, and the given original text is kept in
        /// Text_origine; SetIsOn is called with the initial state after construction.
        /// </summary>
        public void Add_bt_menu(string name, string txt_origine, bool ison, int type, bool actif)
        {
            Button_menu_Android bm = new Button_menu_Android { Name = name, Text = name, IsOn = ison, Type = type, Actif = actif, Text_origine = txt_origine };
            bm.SetIsOn(ison);
            Add(bm);
        }

        /// <summary>
        /// A missing name reads as off instead of failing.
        /// </summary>
        public bool Button_IsOn(string name)
        {
            bool result = false;
            Button_menu_Android bt = this.get_button(name);
            if (bt != null)
            {
                result = bt.IsOn;
            }
            return result;
        }

        /// <summary>
        /// Returns the first entry whose Name matches, or null. Callers that dereference the result
        /// directly need the name to exist.
        /// </summary>
        public Button_menu_Android get_button(string name)
        {
            foreach (Button_menu_Android bt in this)
            {
                if (bt.Name.Equals(name))
                {
                    return bt;
                }
            }
            return null;
        }

        public void setTitle(string text)
        {
            title = text;
        }

        public string getTitle()
        {
            return title;
        }

        public void setTypeMenu(int t)
        {
            type_menu = t;
        }

        public int getTypeMenu()
        {
            return type_menu;
        }
        public void clear_menu()
        {
            this.Clear();
        }
    }

}
