/*
 * Once the player enters the rootTrigger box, plays a sound, then after a one-second delay enables
 * a NavMeshObstacle. The obstacle's radius grows by 0.5 per second up to maxRadius, and root
 * models spawn as children on the edge of the growing circle.
 */
using UnityEngine;
using UnityEngine.AI;

public class rootScript : MonoBehaviour
{
    bool triggered;
    public float maxRadius = 5;
    float delayTimer = 1;

    public GameObject rootsObj;

    float rootSpawnTimer;

    // Update is called once per frame
    void Update()
    {
        if(triggered == false && Physics.OverlapBox(transform.Find("rootTrigger").position, transform.Find("rootTrigger").localScale / 2, Quaternion.Euler(0, 0, 0), LayerMask.GetMask("player")).Length > 0)
        {
            triggered = true;
            transform.Find("sound").GetComponent<AudioSource>().Play();
        }


        if (triggered)
        {
            delayTimer = delayTimer - Time.deltaTime;

            if(delayTimer <= 0)
            {
                GetComponent<NavMeshObstacle>().enabled = true;

                // At 0.5 per second, growing by 4.5 units takes nine seconds.
                if(GetComponent<NavMeshObstacle>().radius < maxRadius) 
                { GetComponent<NavMeshObstacle>().radius = GetComponent<NavMeshObstacle>().radius + Time.deltaTime * 0.5f;

                    // The accumulator gains 20 per second and spends one per spawn, so roughly one
                    // root appears every 0.05 seconds while the radius grows.
                    rootSpawnTimer = rootSpawnTimer + Time.deltaTime * 20;

                    if (rootSpawnTimer > 1)
                    {
                        rootSpawnTimer--;

                        int rot = Random.Range(-180, 180);
                        // A random whole-degree angle places the root on the obstacle's current
                        // radius around this object in the XZ plane, with y fixed at -4.
                        float posX = transform.position.x + Mathf.Cos(rot * Mathf.Deg2Rad) * GetComponent<NavMeshObstacle>().radius;
                        float posZ = transform.position.z + Mathf.Sin(rot * Mathf.Deg2Rad) * GetComponent<NavMeshObstacle>().radius;

                        Instantiate(rootsObj, new Vector3(posX, -4, posZ), Quaternion.Euler(0, Random.Range(-180f, 180f), 0), transform);
                    }

                }
                else GetComponent<NavMeshObstacle>().radius = maxRadius;

              
               
            }
        }
    }
}
