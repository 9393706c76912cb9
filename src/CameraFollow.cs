/*
 * Each physics step moves the camera a tenth of the way toward the anchor, until the anchor's
 * parent player loses.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform anchorPosition;
    public float lerpFactor = 0.1f;

    private void FixedUpdate()
    {
        if(!anchorPosition.parent.GetComponent<PlayerController>().lostGame)
        {
            this.transform.position = Vector3.Lerp(this.transform.position, anchorPosition.position, lerpFactor);
        }
    }
}
