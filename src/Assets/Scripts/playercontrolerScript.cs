/*
 * Moves the player from raw axis input relative to the camera's yaw, and plays footsteps whose
 * clip depends on the terrain box around it. While paused, e closes the current page and restores
 * time. While unpaused, e near a button reports it to the game manager, freezes time, removes the
 * button and plays a paper sound. After die, movement and button input stop.
 */
using UnityEngine;

public class playercontrolerScript : MonoBehaviour
{

    float turnSmoothVelocity;
    float turnSmoothTime = 0.1f;
    float moveSpeed = 4f;

    /// <summary>
    /// Starts true so the first e press closes the intro page and starts time.
    /// </summary>
    bool gamePaused = true;
    bool isInside = true;

    bool dead;

    public AudioClip insideSound;
    public AudioClip outsideSound;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // After unpausing here, the later e check in this same frame also runs.
        if (gamePaused && Input.GetKeyDown("e"))
        {
            GameObject.Find("GameManager").GetComponent<gamemanagerscript>().closePage();
            Time.timeScale = 1f;
            gamePaused = false;
        }

        if (dead == false)
        {
            float horizontal = Input.GetAxisRaw("Horizontal");
            float vertical = Input.GetAxisRaw("Vertical");

            Vector3 dir = new Vector3(horizontal, 0f, vertical).normalized;
            // Atan2(x, z) measures the heading from +Z; for example, input (1, 0) gives 90
            // degrees, which is then added to the camera yaw.
            float targetAngle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg + Camera.main.transform.eulerAngles.y;

            Collider[] colliders = Physics.OverlapBox(transform.position, new Vector3(2, 2, 2), Quaternion.Euler(0, 0, 0), LayerMask.GetMask("terrainBoxes"));
           
            // The clip is swapped and restarted only when the box's sound differs from the current
            // clip, so the footsteps do not restart every frame. Any box not named outsideBox
            // counts as inside.
            if(colliders.Length > 0 && transform.Find("walksound").GetComponent<AudioSource>().clip != (colliders[0].name == "outsideBox" ? outsideSound : insideSound))
            {
                if(colliders[0].name == "outsideBox")
                {
                    transform.Find("walksound").GetComponent<AudioSource>().clip = outsideSound;
                    transform.Find("walksound").GetComponent<AudioSource>().Play();
                }
                else
                {
                    transform.Find("walksound").GetComponent<AudioSource>().clip = insideSound;
                    transform.Find("walksound").GetComponent<AudioSource>().Play();
                }
            }

            if (dir.magnitude >= 0.05f)
            {
                transform.Find("Sprite").GetComponent<Animator>().SetBool("iswalking", true);
                transform.Find("walksound").GetComponent<AudioSource>().UnPause();
                float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);
                transform.rotation = Quaternion.Euler(0f, angle, 0f);

                Vector3 moveDir = Quaternion.Euler(0f, angle, 0f) * Vector3.forward;
                // Movement follows the smoothed facing rather than the raw input, so the player
                // curves into turns.
                transform.position += moveDir.normalized * Time.deltaTime * moveSpeed;
            }
            else
            {
                transform.Find("Sprite").GetComponent<Animator>().SetBool("iswalking", false);
                transform.Find("walksound").GetComponent<AudioSource>().Pause();
            }


            if (Input.GetKeyDown("e"))
            {
                transform.Find("walksound").GetComponent<AudioSource>().Pause();
                colliders = Physics.OverlapBox(transform.position, new Vector3(2, 2, 2), Quaternion.Euler(0, 0, 0), LayerMask.GetMask("button"));
                if (colliders.Length > 0)
                {
                    GameObject.Find("GameManager").GetComponent<gamemanagerscript>().clickButton(colliders[0].GetComponent<buttonScript>().buttonNum);

                    // Update keeps running at timeScale zero, so the next e press reaches the
                    // paused branch above.
                    Time.timeScale = 0f;
                    gamePaused = true;

                    // Removing the button object means it cannot be picked again.
                    Destroy(colliders[0].gameObject);

                    GameObject.Find("GameManager").transform.Find("papersound").GetComponent<AudioSource>().Play();
                }
            }
        }

    }

   
    public void die()
    {
        dead = true;
        transform.Find("walksound").GetComponent<AudioSource>().Pause();
    }
}
