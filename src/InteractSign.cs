/*
 * A readable sign or conversation placed on a grid cell, built on TriggerInteract's highlighting.
 * Releasing the interact key while highlighted toggles the window through WindowSign. While it is
 * shown, A and D step backwards and forwards through dialogues with wraparound. With limitTime
 * set, highlighting and opening only work while the time switch is in timeShift. Opening also
 * reports a clue through the base Interact, marks any linked obstacle found and plays signSound.
 */
using System;
using UnityEngine;

public class InteractSign : TriggerInteract
{
    public string signText = "Missing";
    public WindowSign windowSign;
    public bool calculatePos;

    public bool limitTime;
    public TimeShift timeShift;

    private float TimeInteract;
    private bool isShown;
    public AudioSource signSound;
    public Obstacle obstacle;

    public bool isDialogue;
    public string[] dialogues;
    /// <summary>
    /// When isDialogue is set, Start reads dialogues at this index, so it must be valid before the
    /// first frame.
    /// </summary>
    public int dialogueIndex;

    public override void Start()
    {
        base.Start();
        if (isDialogue)
        {
            signText = dialogues[dialogueIndex];
        }
        signText.Split(new Char[] { '>' });
    }

    public override void Update()
    {
        if (Input.GetKeyDown(KeyCode.A) && isShown)
        {
            // Stepping back from 0 wraps to the last line; the D branch below wraps from the last
            // line back to 0.
            dialogueIndex--;
            if (dialogueIndex < 0)
            {
                dialogueIndex = dialogues.Length - 1;
            }
            if (isDialogue)
            {
                signText = dialogues[dialogueIndex];
                windowSign.SetSign(true, signText, isDialogue);
            }
        }

        if (Input.GetKeyDown(KeyCode.D) && isShown)
        {
            dialogueIndex++;
            if (dialogueIndex >= dialogues.Length)
            {
                dialogueIndex = 0;
            }
            if (isDialogue)
            {
                signText = dialogues[dialogueIndex];
                windowSign.SetSign(true, signText, isDialogue);
            }
        }

        if (Time.deltaTime - TimeInteract > 100f)
        {
            base.Update();
        }


        // This is keyed on release, so one press toggles once: it opens when hidden and closes
        // when shown.
        if (isHighlight && Input.GetKeyUp(interactKey))
        {
            if (isShown)
            {
                HideInteract();
            }
            else
            {
                Interact();
            }
        }

        // A one-shot flag that copies the rounded local position into the trigger cell and clears
        // itself, e.g. (3.6, -1.2) gives cell (4, -1).
        if (calculatePos)
        {
            calculatePos = false;
            worldX = Mathf.RoundToInt(transform.localPosition.x);
            worldY = Mathf.RoundToInt(transform.localPosition.y);
        }


    }

    protected override void Highlight()
    {
        // With limitTime set, the prompt only appears in the matching time.
        if (!limitTime || (limitTime && (Global.Instance.timeSwitch.shifted == timeShift)))
        {
            base.Highlight();
            Global.Instance.playerMovement.SetInteract(true, interactKey.ToString());
        }
    }

    protected override void Interact()
    {
        if (!limitTime || (limitTime && (Global.Instance.timeSwitch.shifted == timeShift)))
        {
            // The base call reports a clue only on the first interaction, because it sets hasUsed.
            base.Interact();

            isShown = true;
            // A sign left at the default text shows its grid cell instead, e.g. "Missing sign text
            // at\n4/7". This overwrites signText, so later opens show the same message.
            if (signText == "Missing")
            {
                signText = "Missing sign text at\n" + worldX + "/" + worldY;
            }
            windowSign.SetSign(true, signText, isDialogue);
            signSound.Play();

            if (obstacle != null)
            {
                // Clears the linked obstacle so its cells stop blocking movement.
                obstacle.Found();
            }
        }
    }

    /// <summary>
    /// Called by the key toggle and by the base class when the player steps off the cell. With no
    /// dialogue flag passed, WindowSign hides both panels.
    /// </summary>
    protected override void HideInteract()
    {
        isShown = false;
        TimeInteract = Time.deltaTime;
        windowSign.SetSign(false, signText);
    }
}
