using UnityEngine;

public class CoconutSpawn : MonoBehaviour
{
    Rigidbody rb;
    float jumpForce = 6;

    void Awake()
    {
        rb = this.GetComponent<Rigidbody>();
    }

    void Start()
    {
        // An angle of 30 to 149 degrees, turned into radians for Cos and Sin, so the coconut jumps
        // upward, to the left or the right.
        float angle = Random.Range(30, 150) * Mathf.Deg2Rad;
        Vector3 dir = new Vector3(Mathf.Cos(angle) * jumpForce, Mathf.Sin(angle) * jumpForce,0);

        rb.AddForce(dir, ForceMode.Impulse);
    }
}
