/*
 * Flips the menu's active state on each call.
 */
using UnityEngine;

public class ToggleMenu : MonoBehaviour
{
    public GameObject menu;

    public void Toggle()
    {
        menu.SetActive(!menu.activeSelf);
    }
}
