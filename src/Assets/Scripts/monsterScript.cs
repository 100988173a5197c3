/*
 * Runs a monster as a string state machine: paused until the player enters spawnCheckpoint, then
 * spawn for three seconds, then chase through a NavMeshAgent, then kill once within two units.
 * Each change fires an Animator trigger and enables sound objects. One second into the kill state,
 * the canvas Image5 is shown.
 */
using UnityEngine;
using UnityEngine.AI;

public class monsterScript : MonoBehaviour
{

    /// <summary>
    /// States only move forward: paused, spawn, chase, kill.
    /// </summary>
    string action = "paused";
    float spawnTimer = 3;
    float killTimer = 1;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (action == "paused" && Physics.OverlapBox(transform.Find("spawnCheckpoint").position, transform.Find("spawnCheckpoint").localScale / 2, Quaternion.Euler(0, 0, 0), LayerMask.GetMask("player")).Length > 0)
        {
            action = "spawn";
            GetComponent<Animator>().SetTrigger("spawn");
            GameObject.Find("GameManager").transform.Find("spoopymusic").gameObject.SetActive(true);
            transform.Find("spoopysound2").gameObject.SetActive(true);

        }

        if(action == "spawn")
        {
            spawnTimer = spawnTimer - Time.deltaTime;

            if(spawnTimer <= 0)
            {
                action = "chase";
                GetComponent<Animator>().SetTrigger("walk");
            }
        }
        else
        if(action == "chase")
        {

            transform.Find("spoopyloop").gameObject.SetActive(true);


            // The destination is refreshed every frame so the agent tracks the moving player.
            GetComponent<NavMeshAgent>().destination = GameObject.Find("player").transform.position;



            if(Vector3.Distance(transform.position, GameObject.Find("player").transform.position) < 2)
            {
                transform.LookAt(GameObject.Find("player").transform.position);
                // Only the yaw is kept, so the monster does not tilt toward the player's height.
                transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);


                GetComponent<Animator>().SetTrigger("attack");
                transform.Find("spoopysound").gameObject.SetActive(true);

                action = "kill";
                // die stops player input. The agent is then sent to its own position so it stands
                // still.
                GameObject.Find("player").GetComponent<playercontrolerScript>().die();
                GetComponent<NavMeshAgent>().destination = transform.position;
            }
        }
        else if (action == "kill")
        {
            killTimer = killTimer - Time.deltaTime;

            if (killTimer <= 0)
            {
                GameObject.Find("Canvas").transform.Find("Image5").gameObject.SetActive(true);
            }
        }

    }
}
