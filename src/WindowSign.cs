/*
 * Shows text in either the sign panel or the dialogue panel. Both text meshes receive the text,
 * with each literal backslash-n turned into a real line break. The chosen panel follows show and
 * the other is always hidden.
 */
using UnityEngine;

public class WindowSign : MonoBehaviour
{
    public GameObject signObject;
    public GameObject dialogueObject;
    public TextMesh signText;
    public TextMesh dialogueText;

    public void SetSign(bool show, string text, bool isDialogue = false)
    {
        if (show)
        {
            // E.g. the stored text a\nb, with a literal backslash and n, is displayed on two
            // lines; when hiding, the old text is left as is.
            signText.text = text.Replace("\\n", "\n");
            dialogueText.text = text.Replace("\\n", "\n");
        }

        // Hiding with isDialogue false turns off both panels, which is how a plain hide call
        // closes either window.
        if (!isDialogue) {
            signObject.SetActive(show);
            dialogueObject.SetActive(false);
        }
        if (isDialogue)
        {
            dialogueObject.SetActive(show);
            signObject.SetActive(false);
        }
    }
}
