/*
 * When run at Start, or from the "execute" context menu, negates the y scale on iPhone builds;
 * each further run flips it back again.
 */
using UnityEngine;

public class AutoScaleQuad : MonoBehaviour
{
    public Camera targetCamera;

    void Start()
    {
        UpdateScale();
    }


    [ContextMenu("execute")]
    void UpdateScale()
    {
        if (targetCamera == null)
        {
            targetCamera = Camera.main;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            transform.localScale = new Vector3(
                transform.localScale.x,
                -transform.localScale.y,
                transform.localScale.z
            );
        }
    }
}
