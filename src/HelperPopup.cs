/*
 * Shows the Q hint object once; after the first call shownQ stays true, so later calls do nothing.
 */
using UnityEngine;

public class HelperPopup : MonoBehaviour
{
    public bool shownQ;
    public GameObject showQ;

    public void ShowQ()
    {
        if (!shownQ)
        {
            shownQ = true;
            showQ.SetActive(true);
        }
    }
}
