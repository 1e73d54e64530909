/*
 * Copies the camera image to the output through TransitionMaterial when one is assigned, or
 * unchanged otherwise, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimpleBlit : MonoBehaviour
{
    public Material TransitionMaterial;

    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        if (TransitionMaterial != null)
            Graphics.Blit(src, dst, TransitionMaterial);
        else
            Graphics.Blit(src, dst);
    }
}
