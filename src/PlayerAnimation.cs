/*
 * Chooses the player's sprite from the controller's facing and running flags, and animates
 * running. It toggles a mirror flip and tilts the sprite on a sine wave. Sprites 0 and 1 are the
 * idle and running poses when forwards is true. Sprites 2 and 3 are the same poses otherwise.
 * PlayerController also reads renderer and sprites[0] directly.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    public SpriteRenderer renderer;
    public Sprite[] sprites;
    float bobSpeed = 8;
    float bobAmount = 10;
    PlayerController control;
    float step = 0.2f;
    float initAngle, zAngle;
    float time;

    void Awake()
    {
        renderer = this.GetComponent<SpriteRenderer>();
        // The controller sits on a parent object and is polled each frame.
        control = this.GetComponentInParent<PlayerController>();
        time = 0;
        initAngle = transform.eulerAngles.z;
        zAngle = initAngle;
    }

    void Update()
    {
        if(control.forwards)
        {
            if(!control.isRunning)
            {
                renderer.sprite = sprites[0];
                time = 0;
                // Standing still levels the tilt to zero and restarts the flip timer.
                zAngle = 0;
            }
            else
            {
                renderer.sprite = sprites[1];
                time += Time.deltaTime;


                // While running, the sprite mirrors each time more than 0.2 seconds pass.
                if(time > step)
                {
                renderer.flipX = !renderer.flipX;
                time = 0;
                }

                // Tilt swings between -10 and +10 degrees; the sine argument grows by 8 radians
                // per second of game time.
                zAngle = Mathf.Sin(Time.time * bobSpeed) * bobAmount;

            }
        }
        else
        {
            if(!control.isRunning)
            {
                renderer.sprite = sprites[2];
                time = 0;
                zAngle = 0;
            }
            else
            {
                renderer.sprite = sprites[3];
                time += Time.deltaTime;


                if(time > step)
                {
                renderer.flipX = !renderer.flipX;
                time = 0;
                }

                zAngle = Mathf.Sin(Time.time * bobSpeed) * bobAmount;

            }
        }

        // Only z is replaced; x and y come from the current rotation.
        this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, zAngle);
    }

    
}
