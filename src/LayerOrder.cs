/*
 * Pushes layerOrder into the renderer's sorting order, in edit mode too, but only on frames where
 * the value has changed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LayerOrder : MonoBehaviour
{
    public int layerOrder;
    /// <summary>
    /// Starts at 0, so a layerOrder of 0 is not written until the value has been something else
    /// first.
    /// </summary>
    private int layerOrderPrev;
    // Update is called once per frame
    public void Update()
    {
        if (layerOrder != layerOrderPrev)
        {
            layerOrderPrev = layerOrder;
            GetComponent<Renderer>().sortingOrder = layerOrder;
        }
    }
}
