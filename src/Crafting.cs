/*
 * Gathers thrown items that enter this trigger and, once two or more have stayed together for over
 * two seconds, turns the first two into a crafted object. Update pulls the items to the centre and
 * runs the timer. Craft maps each item type to a string and matches the pair against
 * order-insensitive recipes. Each successful recipe counts towards craftedItems. The wood and
 * shell recipe needs more than two earlier crafts and then wins the game. OnTriggerEnter and
 * OnTriggerExit keep the pending list in step with what is inside the trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class Crafting : MonoBehaviour
{
    public GameObject[] craftables;

    public string[] itemValues;
    /// <summary>
    /// Items now inside the trigger, in the order they entered; Craft reads only the first two.
    /// </summary>
    List<GameObject> craftingItems = new List<GameObject>();
    float step = 2f; //how long before it crafts

    float time;
    GameObject thing;
    int craftedItems;
    // Start is called before the first frame update
    void Start()
    {
        // Two slots, one for each ingredient Craft reads; anything set in the Inspector is
        // replaced here.
        itemValues = new string[2];
    }

    // Update is called once per frame
    void Update()
    {
        //prep items
        if(craftingItems.Count > 1)
        {
            
            //items
            for(int i = 0; i <craftingItems.Count; i++)
            {
                // Parenting to the crafting object lets the lerp below pull each item toward its
                // centre, covering 10% of the remaining distance each frame.
                craftingItems[i].transform.parent = this.transform;
                craftingItems[i].transform.localPosition = Vector3.Lerp(craftingItems[i].transform.localPosition, Vector3.zero, 0.1f);
            }

            //timer
            time += Time.deltaTime;
            // After more than two seconds the craft fires. Every listed item is then destroyed,
            // including a third item or a pair that matches no recipe.
            if(time > step)
            {
                Craft();
                
                foreach(GameObject item in craftingItems)
                {
                    Destroy(item);
                }
                
                craftingItems.Clear();

                time = 0;
            }
        }
    }

    void Craft()
    {
        for(int i = 0; i < 2; i++)
        {
            // Update only calls this when Count > 1, so indices 0 and 1 exist.
            switch(craftingItems[i].GetComponent<Item>().itemName)
            {
                case Item.ItemName.COCONUT:
                    itemValues[i] = "coconut";
                    break;
                case Item.ItemName.WOOD:
                    itemValues[i] = "wood";
                    break;
                case Item.ItemName.LEAVES:
                    itemValues[i] = "leaves";
                    break;
                case Item.ItemName.SAND:
                    itemValues[i] = "sand";
                    break;
                case Item.ItemName.SHELL:
                    itemValues[i] = "shell";
                    break;
                case Item.ItemName.ROCKS:
                    itemValues[i] = "rocks";
                    break;
            }
        }


        //crafty
        if(itemValues[0] == "sand" && itemValues[1] == "shell" || itemValues[1] == "sand" && itemValues[0] == "shell")
        {
            // Each recipe checks both orders, so sand then shell and shell then sand give the same
            // result.
            MakeThing(0);
            craftedItems++;
        }

        if(itemValues[0] == "coconut" && itemValues[1] == "wood" || itemValues[1] == "coconut" && itemValues[0] == "wood")
        {
            MakeThing(1);
            craftedItems++;
        }

        if(itemValues[0] == "coconut" && itemValues[1] == "leaves" || itemValues[1] == "coconut" && itemValues[0] == "leaves")
        {
            MakeThing(2);
            craftedItems++;
        }

        if(itemValues[0] == "wood" && itemValues[1] == "shell" || itemValues[1] == "wood" && itemValues[0] == "shell")
        {
            // This recipe needs craftedItems of at least three. It sets gameOver but leaves
            // lostGame false, which sends PlayerController down its win path.
            if(craftedItems > 2 )
            {
                MakeThing(3);
                GameObject.Find("obj_Player").GetComponent<PlayerController>().gameOver = true;
                GameObject.Find("obj_Player").GetComponent<AudioSource>().PlayOneShot(GameObject.Find("obj_Player").GetComponent<Sounds>().sounds[1]);
            }
        }

    }

    void MakeThing(int t)
    {
        // Spawns at the prefab's own position and rotation, not at this object.
        thing = Instantiate(craftables[t]);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Item"))
        {
            // Sound index 3 of the player's Sounds marks an item arriving.
            craftingItems.Add(other.gameObject);
            GameObject.Find("obj_Player").GetComponent<AudioSource>().PlayOneShot(GameObject.Find("obj_Player").GetComponent<Sounds>().sounds[3]);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Item"))
        {
            // An item carried back out before the timer fires drops out of the pending craft.
            craftingItems.Remove(other.gameObject);
        }
    }
}
