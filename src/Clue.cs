/*
 * Switches a clue icon between idle, collected and all-found looks by toggling its lit object and
 * snapping its animator to the matching state.
 */
using UnityEngine;

public class Clue : MonoBehaviour
{
    public GameObject lit;
    public Animator animator;

    public void SetLit(bool isLit, bool all = false)
    {
        lit.SetActive(isLit || all);
        // all takes precedence, so a clue is shown as All even when isLit is false.
        animator.CrossFade(all ? "All" : (isLit ? "Collected" : "Idle"), 0f);
    }
}
