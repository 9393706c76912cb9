/*
 * Moves the player and runs a countdown that ends the game. Until gameOver, Update reads input
 * through Control and fills a UI image as shitTime rises. FixedUpdate applies the resulting speed
 * to the rigidbody. When the time runs out, the player loses and shakes in place. If Crafting sets
 * gameOver without lostGame, the player instead glides to the origin with physics off. Approach
 * eases each speed axis to zero when its input is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed = 100;
    public float accelerationTime = 0.2f;
    public float decelerationTime = 0.1f;
    Vector2 speed;
    Rigidbody rb;
    float acc;
    float decc;
    
    Vector2 deltaSpeed;
    public bool isRunning;
    public bool forwards = true;
    /// <summary>
    /// Its fill shows how much of shitTotalTime has passed, from 0 to 1.
    /// </summary>
    public Image uiShit;

    public float shitTotalTime = 30;
    float shitTime;
    /// <summary>
    /// gameOver with lostGame means the timer ran out; gameOver alone comes from Crafting and is
    /// the win path.
    /// </summary>
    public bool lostGame;
    public bool gameOver;
    Vector3 shitPosition;
    void Start()
    {
        speed = Vector2.zero; //new Vector2(0,0)
        forwards = true;
    }

    void Awake()
    {
        rb = this.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!gameOver)
        {
            Control();

            shitTime += Time.deltaTime;
            
            uiShit.fillAmount = shitTime / shitTotalTime;
        }
        else
        {
            if(lostGame)
            {
                forwards = true;
                float amt = 0.06f;
                // Shakes within 0.06 units of the spot where the timer ran out, every frame.
                this.transform.position = new Vector3(shitPosition.x + Random.Range(-amt, amt), shitPosition.y + Random.Range(-amt, amt), shitPosition.z);
                this.GetComponentInChildren<PlayerAnimation>().renderer.sprite = this.GetComponentInChildren<PlayerAnimation>().sprites[0];

                GameObject.Find("Scream").GetComponent<SpriteRenderer>().enabled = true;
                uiShit.fillAmount = 1;
            }
            else
            {
                // Physics and collisions go off, and the player covers 10% of the remaining
                // distance to the origin each frame.
                rb.isKinematic = true;
                this.GetComponent<Collider>().enabled = false;

                this.transform.position = Vector3.Lerp(this.transform.position, Vector3.zero, 0.1f);
            }
        }
        

        // Once this fires, shitTime is 0 and stops growing because gameOver blocks the increment.
        // So the block and its sound run once.
        if(shitTime > shitTotalTime)
        {
            gameOver = true;
            lostGame = true;
            shitPosition = this.transform.position;
            shitTime = 0;

            this.GetComponent<AudioSource>().PlayOneShot(this.GetComponent<Sounds>().sounds[2]);

        }
    }

    void Control()
    {
        // With the defaults, acc is 100 / 0.2 = 500 per second squared, reaching full speed on one
        // axis in 0.2 s. decc is 100 / 0.1 = 1000.
        acc = moveSpeed/accelerationTime;
            decc = moveSpeed/decelerationTime;

            Vector2 inputs = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));//controls

            // The input angle splits acceleration between the axes. Right alone gives angle 0, so
            // x gets all of it; a diagonal gives each axis cos 45°, about 0.71.
            float angle = Mathf.Atan2(inputs.y, inputs.x); //get the angle of the input

            //movement
            
                //x
                if(inputs.x != 0)
                {
                    speed.x += Mathf.Cos(angle) * acc * Time.deltaTime;
                }
                else
                {
                    speed.x = Approach(speed.x, 0, decc * Time.deltaTime);
                }
                
                // Each axis is clamped on its own to ±moveSpeed.
                speed.x = Mathf.Clamp(speed.x, -moveSpeed, moveSpeed);

                //y
                if(inputs.y != 0)
                {
                    speed.y += Mathf.Sin(angle) * acc * Time.deltaTime;
                }
                else
                {
                    speed.y = Approach(speed.y, 0, decc * Time.deltaTime);
                }
                
                speed.y = Mathf.Clamp(speed.y, -moveSpeed, moveSpeed);
            
            if(inputs.x != 0 || inputs.y != 0)
            {
                isRunning = true;
            }
            else
            {
                isRunning = false;
            }

            //forwards
            if(inputs.y > 0)
            {
                // Up input sets forwards false and down sets it true; with no vertical input, the
                // last value stays.
                forwards = false;
            }
            else if(inputs.y < 0)
            {
                forwards = true;
            }
    }

    void FixedUpdate()
    {
        // Input y drives world z, and vertical velocity is set to 0 every physics step.
        rb.velocity = new Vector3(speed.x, 0, speed.y);
    }

    /// <summary>
    /// Moves a toward b by amt without passing it. For example, Approach(3, 0, 5) gives -2, which
    /// passes 0, so 0 is returned. When a equals b the else branch runs and also returns b.
    /// </summary>
    float Approach(float a, float b, float amt)
    {
        if(a < b)
        {
            a += amt;
            if(a > b)
            {
                return b; 
            }
        }
        else
        {
            a -= amt;
            if(a < b)
            {
                return b;
            }
        }

        return a;
    } 

    
}
