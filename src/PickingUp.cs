/*
 * Lets the player carry up to two items and throw them. Space picks up an item inside the trigger
 * and parents it to the sprite with physics switched off. Each frame, Update stacks the held items
 * above the sprite. Left Shift throws the newest item back into physics with a random upward
 * impulse.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickingUp : MonoBehaviour
{
    /// <summary>
    /// Carried items, oldest first.
    /// </summary>
    public List<Transform> heldItems = new List<Transform>();
    public Transform sprite;

    void OnTriggerStay(Collider other)
    {
        
        if(Input.GetKeyDown(KeyCode.Space))
        {
            if (other.CompareTag("Item") && heldItems.Count < 2)
            {
                heldItems.Add(other.transform);
                other.transform.parent = sprite;
                other.GetComponent<Rigidbody>().velocity = Vector3.zero;
                // While kinematic with its collider off, the item just follows its parent and
                // fires no triggers. Throwing it turns both back on, which lets the crafting
                // trigger see it again.
                other.GetComponent<Rigidbody>().isKinematic = true;
                other.GetComponent<Collider>().enabled = false;
                // Sound index 0 of the parent's Sounds plays on pickup.
                this.transform.parent.GetComponent<AudioSource>().PlayOneShot(this.transform.parent.GetComponent<Sounds>().sounds[0]);
            }
        }
        
    }

    void Update()
    {
        //item rendering
        if(heldItems.Count > 0)
        {
            for(int i = 0; i< heldItems.Count; i++)
            {
                // Index 0 sits at local height 5 and index 1 at 7, both slightly toward -z.
                Vector3 target = new Vector3(0, 3 + (i+1) * 2, -0.5f);

                heldItems[i].localPosition = target;
            }
        }

        //throw
        if(Input.GetKeyDown(KeyCode.LeftShift))
        {
            if(heldItems.Count > 0)
            {
                // The last item picked up is thrown first.
                Transform item = heldItems[heldItems.Count - 1];
                item.parent = null;
                item.GetComponent<Rigidbody>().isKinematic = false;
                item.GetComponent<Collider>().enabled = true;
                heldItems.Remove(item);

                // As with coconuts, the angle is 30 to 149 degrees in radians, so the throw goes
                // upward, to the left or the right.
                float angle = Random.Range(30, 150) * Mathf.Deg2Rad;
                // An impulse of magnitude 2, against 6 for a coconut's jump.
                Vector3 dir = new Vector3(Mathf.Cos(angle) * 2, Mathf.Sin(angle) * 2,0);
                item.GetComponent<Rigidbody>().AddForce(dir, ForceMode.Impulse);
                
            }
        }
    }
}
