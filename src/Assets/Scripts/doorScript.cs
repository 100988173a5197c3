/*
 * Opens a door once every listed button flag in the game manager is set. It swings the child Door
 * until its angle budget runs out, and it enables a door sound while time is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class doorScript : MonoBehaviour
{
    int i;
    /// <summary>
    /// Degrees still to turn. Both directions subtract 100 per second from it, so the door stops
    /// after about 1.1 seconds of game time.
    /// </summary>
    float rotationLeft = 110;
    float originalRot;


    public bool openClockwise;

    public List<int> buttonsToOpen;

    // Start is called before the first frame update
    void Start()
    {
        originalRot = transform.Find("DOOR").Find("Door").rotation.eulerAngles.x;
    }

    // Update is called once per frame
    void Update()
    {
        bool unlocked = true;

        i = 0;

        // Any false flag keeps the door shut. Every index in buttonsToOpen must lie within the
        // manager's 20 flags.
        while (i < buttonsToOpen.Count)
        {
            if (GameObject.Find("GameManager").GetComponent<gamemanagerscript>().buttons[buttonsToOpen[i]] == false)
            {
                unlocked = false;
            }

            i = i + 1;
        }

        if (unlocked && rotationLeft > 0 && openClockwise == false)
        {
           // With timeScale at zero, deltaTime is zero, so the door does not move while paused and
           // the sound stays off.
           if (Time.timeScale != 0) transform.Find("doorsound").gameObject.SetActive(true);
            transform.Find("DOOR").Find("Door").Rotate(Time.deltaTime * 100, 0, 0);
            rotationLeft = rotationLeft - Time.deltaTime * 100;

        }
        else
        if (unlocked && rotationLeft > 0 && openClockwise)
        {
            if (Time.timeScale != 0) transform.Find("doorsound").gameObject.SetActive(true);
            transform.Find("DOOR").Find("Door").Rotate(-Time.deltaTime * 90, 0, 0);
            rotationLeft = rotationLeft - Time.deltaTime * 100;
        }

    }
}
