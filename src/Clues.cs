/*
 * Draws a row of clue icons for the current room and lights them as clues are found. SetUp only
 * stores the counts and raises addClues, and the next Update destroys every child and rebuilds the
 * row. Light lights the next icon. When the last clue is reached, it plays a sound, shows the
 * pressQ prompt and switches every icon to the All state. Update also runs in edit mode, so
 * ticking addClues in the inspector rebuilds the row there too.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Clues : MonoBehaviour
{
    public int clueCount = 3;
    public float spacing = 2f;
    public GameObject clueObject;
    public bool addClues;
    private List<Clue> clues;
    public int litCount;
    public GameObject pressQ;
    public AudioSource soundEffect;

    public void Start()
    {
        // The list only exists after Start, so SetUp must not lead to Update or Light before then.
        clues = new List<Clue>();
    }

    public void Update()
    {
        if (addClues)
        {
            foreach (Clue clue in clues)
            {
                clue.SetLit(false);
            }
            clues.Clear();
            // Destroying every child also removes anything else parented here, not only icons.
            foreach (Transform trans in transform)
            {
                Destroy(trans.gameObject);
            }

            addClues = false;
            for (int i = 0; i < clueCount; i++)
            {
                GameObject go = Instantiate(clueObject);
                go.transform.parent = this.transform;
                // Icons run leftward from the origin, e.g. with spacing 2 the third icon (i = 2)
                // sits at x = -4.
                go.transform.localPosition = new Vector3(-(i) * spacing, 0f, 0f);
                clues.Add(go.GetComponent<Clue>());
                clues[i].SetLit(i < litCount, litCount == clueCount);
                pressQ.SetActive(litCount == clueCount);
            }
        }
    }

    public void SetUp(int count, int cluesGot)
    {
        litCount = cluesGot;
        clueCount = count;
        addClues = true;
    }

    public void Light(int cluesGot = -1)
    {
        // -1 means predict from the icon count, e.g. litCount 2 of clueCount 3 gives done; any
        // other value is compared to clueCount directly.
        bool done = cluesGot == -1 ? (litCount + 1) == clueCount : cluesGot == clueCount;

        // Once every icon is lit this guard skips indexing past the end, and the done branch still
        // runs.
        if (clues.Count > litCount)
        {
            clues[litCount].SetLit(true, done);
            litCount++;
        }
        if (done)
        {
            soundEffect.Play();
            pressQ.SetActive(true);
            foreach(Clue clue in clues)
            {
                clue.SetLit(true, true);
            }
        }
    }
}
