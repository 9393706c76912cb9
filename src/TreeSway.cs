/*
 * Sways the object around its starting z angle on a sine wave. A random phase offset up to ±0.2
 * seconds keeps trees from moving in step.
 */
using UnityEngine;

public class TreeSway : MonoBehaviour
{
    public float speed = 3;
    public float amount = 10;

    float zAngle;
    float ogAngle;
    float offset;

    void Start()
    {
        ogAngle = this.transform.eulerAngles.z;
        zAngle = ogAngle;

        offset += Random.Range(-0.2f, 0.2f);
    }

    void Update()
    {
        zAngle = ogAngle + Mathf.Sin((Time.time + offset) * speed) * amount;

        this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, zAngle);
    }
}
