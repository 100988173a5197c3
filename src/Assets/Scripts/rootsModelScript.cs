/*
 * Gives each spawned root model a random tilt and scale for its first three children, then lifts
 * it up two units per second for two seconds.
 */
using UnityEngine;

public class rootsModelScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        int skin = Random.Range(0, 3);

        for (int i = 0; i < 3; i++)
        {
            transform.GetChild(i).rotation = Quaternion.Euler(Random.Range(-90f, 90f), Random.Range(-90f, 90f), Random.Range(-90f, 90f));
            transform.GetChild(i).localScale = new Vector3(Random.Range(70f, 130f), Random.Range(70f, 130f), Random.Range(70f, 130f));
        }
    }

    float animTimer;

    // Update is called once per frame
    void Update()
    {
        if(animTimer < 4)
        {
            // animTimer gains 2 per second, so the limit of 4 is reached after two seconds, for
            // four units of rise.
            animTimer = animTimer + Time.deltaTime * 2;
            transform.Translate(Vector3.up * Time.deltaTime * 2); 
        }
    }
}
