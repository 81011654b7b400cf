/*
 * Pressing Tab moves UI focus to the Selectable that Unity's navigation finds below the current
 * one. If that target is an InputField, a simulated pointer click puts it into edit mode before it
 * becomes the selected object. Nothing happens when nothing is selected or the selected object has
 * no Selectable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputNavigator : MonoBehaviour
{

    private EventSystem system;
    
    void Start()
    {
        system = EventSystem.current;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (system.currentSelectedGameObject == null || system.currentSelectedGameObject.GetComponent<Selectable>() == null)
            {
                return;
            }

            Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();

            if (next != null)
            {
                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null) inputfield.OnPointerClick(new PointerEventData(system));

                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
            }
        }
    }
}
