/*
 * Moves the camera's parent toward a followed transform each frame, keeping the parent's own z so
 * only x and y follow. If the result is still more than furthest away from the target, it is
 * pulled in to exactly that distance. The position is then clamped to a rectangle in x and y. The
 * rectangle can be set directly or picked by index from the paired mins and maxs arrays, and
 * SetZoom sets the orthographic size.
 */
using UnityEngine;
public class CameraFollow : MonoBehaviour
{
    public Transform following;
    public Camera cam;

    public float speed;
    /// <summary>
    /// Largest allowed gap, in world units, between the camera parent and the followed target on
    /// the x/y plane.
    /// </summary>
    public float furthest;
    public Vector3 boundsMax;
    public Vector3 boundsMin;

    /// <summary>
    /// Paired by index with maxs; SetBounds(int) reads the same index from both, so they must have
    /// matching lengths.
    /// </summary>
    public Vector3[] mins;
    public Vector3[] maxs;

    public void Update()
    {
        float z = cam.transform.parent.position.z;
        // MoveTowards starts from the camera's own position but the result is written to its
        // parent, so the two are expected to coincide in x and y.
        Vector3 pos = Vector3.MoveTowards(cam.transform.position, following.position, speed * Time.deltaTime);
        pos.z = z;
        cam.transform.parent.position = pos;

        // Distance is measured at the camera's z so depth never counts toward the gap.
        float distance = Vector3.Distance(pos, new Vector3(following.position.x, following.position.y, z));
        if (distance > furthest)
        {
            // t is furthest / distance, measured from the target, e.g. distance 4 and furthest 2
            // give t 0.5, placing the parent 2 units from the target.
            Vector3 target = Vector3.Lerp(following.position, cam.transform.parent.position, 1f / distance * furthest);

            target.z = z;
            cam.transform.parent.position = target;
        }

        // Clamping runs last so neither the follow step nor the catch-up can leave the rectangle.
        pos = CheckBounds(cam.transform.parent.position);
        cam.transform.parent.position = pos;
    }

    /// <summary>
    /// Only x and y are clamped; z passes through unchanged.
    /// </summary>
    protected Vector3 CheckBounds(Vector3 pos)
    {
        if (pos.y > boundsMax.y)
        {
            pos.y = boundsMax.y;
        }

        if (pos.x > boundsMax.x)
        {
            pos.x = boundsMax.x;
        }

        if (pos.y < boundsMin.y)
        {
            pos.y = boundsMin.y;
        }

        if (pos.x < boundsMin.x)
        {
            pos.x = boundsMin.x;
        }

        return pos;
    }

    public void SetBounds(Vector3 min, Vector3 max)
    {
        boundsMin = min;
        boundsMax = max;
    }

    public void SetBounds(int index)
    {
        // Throws if index is outside either array.
        SetBounds(mins[index], maxs[index]);
    }

    public void SetZoom(int zoom)
    {
        // The int is used directly as the orthographic half-height in world units.
        cam.orthographicSize = zoom;
    }
}
