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
        // The angle is passed to Cos and Sin as radians, so 30 to 149 wraps the circle several
        // times and the launch direction is effectively random.
        float angle = Random.Range(30, 150);
        Vector3 dir = new Vector3(Mathf.Cos(angle) * jumpForce, Mathf.Sin(angle) * jumpForce,0);

        rb.AddForce(dir, ForceMode.Impulse);
    }
}
