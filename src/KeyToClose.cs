/*
 * Deactivates hider when the configured key, Q by default, is released; nothing here activates it
 * again.
 */
using UnityEngine;

public class KeyToClose : MonoBehaviour
{
    public GameObject hider;
    public KeyCode keyCode = KeyCode.Q;
    public void Update()
    {
        if (Input.GetKeyUp(keyCode))
        {
            hider.SetActive(false);
        }
    }
}
