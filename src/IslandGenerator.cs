/*
 * Scatters a random number of trees and 31 random items over a 20 by 20 area when the scene
 * starts. Each part is skipped if its prefab is not assigned. Every spawned item gets a random
 * type that is not coconut. Item.Start reads that type later to choose the sprite.
 */
using UnityEngine;
using Random = UnityEngine.Random; //prevents error because of ambiguity between UnityEngine and System

public class IslandGenerator : MonoBehaviour
{
    public int minTrees = 3;
    public int maxTrees = 60;

    public GameObject treePrefab;
    int numberOfTrees;

    public GameObject itemPrefab;
    // Start is called before the first frame update
    void Start()
    {
        if(treePrefab)
        {
            // With ints, Random.Range excludes the top value, so the defaults give 3 to 59. The
            // loop counts down to and including 0, so it runs one extra time, making 4 to 60
            // trees.
            numberOfTrees = Random.Range(minTrees, maxTrees);
            for(int i = numberOfTrees; i>=0; i--)
            {
                //make new vector3 new position for the tree
                //instantiate the tree
                Vector3 newPosition = new Vector3(Random.Range(-10, 10), -0.1f, Random.Range(-10, 10));

                // Coordinates are whole numbers from -10 to 9 on x and z, so two trees can share a
                // spot.
                Instantiate(treePrefab, newPosition, Quaternion.identity);
            }
        }
        

        if(itemPrefab)
        {
            // Runs 31 times, from 30 down to 0.
            for(int i = 30; i >= 0; i--)
            {
                Vector3 newPosition = new Vector3(Random.Range(-10, 10), 1, Random.Range(-10, 10));

                GameObject newItem = Instantiate(itemPrefab, newPosition, Quaternion.identity);

                // Rolls 1 to 5, so COCONUT is never chosen here, and every roll hits a case.
                switch(Random.Range(1, 6))
                {
                    case 1:
                    newItem.GetComponent<Item>().itemName = Item.ItemName.WOOD;
                    break;
                    case 2:
                    newItem.GetComponent<Item>().itemName = Item.ItemName.LEAVES;
                    break;
                    case 3:
                    newItem.GetComponent<Item>().itemName = Item.ItemName.SAND;
                    break;
                    case 4:
                    newItem.GetComponent<Item>().itemName = Item.ItemName.SHELL;
                    break;
                    case 5:
                    newItem.GetComponent<Item>().itemName = Item.ItemName.ROCKS;
                    break;
                    
                }
            }
        }
    }

    
}
