/*
 * Drops a coconut from the tree's spawn point when Space is pressed within playerProximity of the
 * player. Each tree gives at most three coconuts. In the editor, a red sphere shows the reach.
 */
using UnityEngine;

public class TreeBehavior : MonoBehaviour
{
    public float playerProximity = 6;
    public GameObject coconutPrefab;
    Transform player;
    public Transform coconutSpawner;

    int numberOfNuts = 3;

    void Awake()
    {
        // The player is looked up once by tag, so it must exist when this tree wakes.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(player.position, this.transform.position) < playerProximity && numberOfNuts > 0 && Input.GetKeyDown(KeyCode.Space))
        {
            GameObject newItem = Instantiate(coconutPrefab, coconutSpawner.position, Quaternion.identity);
            newItem.GetComponent<Item>().itemName = Item.ItemName.COCONUT;
            numberOfNuts--;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(this.transform.position, playerProximity);
    }
}
