/*
 * Defines the six item kinds and, on Start, gives each item the sprite for its kind. Wood, leaves,
 * sand and rocks also get their rotation frozen.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public enum ItemName
    {
        COCONUT,
        WOOD,
        LEAVES,
        SAND,
        SHELL,
        ROCKS
    }

    public ItemName itemName;

    public Sprite[] sprites;
    SpriteRenderer renderer;

    void Awake()
    {
        // The sprite lives on a child object, so children are searched.
        renderer = this.GetComponentInChildren<SpriteRenderer>();
    }

    void Start()
    {
        // Start runs after the spawner has set itemName straight after Instantiate, so the chosen
        // kind is seen here. The sprites array must follow the enum order, indices 0 to 5.
        switch(itemName)
        {
            case ItemName.COCONUT:
                renderer.sprite = sprites[0];
                break;
            case ItemName.WOOD:
                // Coconut and shell keep free rotation; the other kinds are frozen.
                this.GetComponent<Rigidbody>().freezeRotation = true;
                renderer.sprite = sprites[1];
                break;
            case ItemName.LEAVES:
                this.GetComponent<Rigidbody>().freezeRotation = true;
                renderer.sprite = sprites[2];
                break;
            case ItemName.SAND:
                this.GetComponent<Rigidbody>().freezeRotation = true;
                // Sand is also reset to no rotation.
                this.transform.rotation = Quaternion.identity;
                renderer.sprite = sprites[3];
                break;
                case ItemName.SHELL:
                renderer.sprite = sprites[4];
                break;
            case ItemName.ROCKS:
                this.GetComponent<Rigidbody>().freezeRotation = true;
                renderer.sprite = sprites[5];
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
