/*
 * Shows one of three menu panels, chosen by currentState, which SFS_Login and SFS_InstantRegister
 * set from their button and server handlers.
 */
using UnityEngine;

public class SFS_Supervisor : MonoBehaviour
{
    public enum MenuStates
    {
        Login,
        InstantCreate,
        AdvancedCreate
    }

    public MenuStates currentState;

    public GameObject loginMenu;
    public GameObject createInstantMenu;
    public GameObject createAdvancedMenu;

    void Awake()
    {
        loginMenu.SetActive(false);
        createInstantMenu.SetActive(false);
        createAdvancedMenu.SetActive(false);
        // All panels start hidden and the state starts at Login, so the first Update shows the
        // login menu.
        currentState = MenuStates.Login;
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so setting currentState is all another script needs to switch
        // menus.
        switch (currentState)
        {
            case MenuStates.Login:
                loginMenu.SetActive(true);
                createInstantMenu.SetActive(false);
                createAdvancedMenu.SetActive(false);
                break;
            case MenuStates.InstantCreate:
                loginMenu.SetActive(false);
                createInstantMenu.SetActive(true);
                createAdvancedMenu.SetActive(false);
                break;
            case MenuStates.AdvancedCreate:
                loginMenu.SetActive(false);
                createInstantMenu.SetActive(false);
                createAdvancedMenu.SetActive(true);
                break;
        }
    }
}
