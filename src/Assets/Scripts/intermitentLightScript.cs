/*
 * Makes a light flicker using Perlin noise sampled along a running timer. High noise keeps the
 * light on at 40% to 100% of its starting intensity. Once the noise drops, the light fades and the
 * timer holds for three seconds before moving on.
 */
using UnityEngine;

public class intermitentLightScript : MonoBehaviour
{
    float intensity;
    float range;
    Light lightComp;

    float offTimer;
    float lightTimer;
    // Start is called before the first frame update
    void Start()
    {
        lightComp = GetComponent<Light>();
        intensity = lightComp.intensity;
        range = lightComp.range;
    }

    // Update is called once per frame
    void Update()
    {
        float noise = Mathf.PerlinNoise(lightTimer * 3f, 0);

        if (noise > 0.25f)
        {
            lightTimer = lightTimer + Time.deltaTime;

            lightComp.intensity = (0.4f + Mathf.PerlinNoise(lightTimer * 3f, 0) * 0.6f) * intensity;
            GetComponent<Light>().enabled = true;

            // Each lit frame resets the three-second hold that applies the next time the noise
            // falls.
            offTimer = 3;

        }
        else
        {
            if (offTimer > 0)
            {
                offTimer = offTimer - Time.deltaTime;
            }
            else lightTimer = lightTimer + Time.deltaTime;

            // While the timer holds, the noise stays at the same low value, so the light keeps
            // dimming by 10 per second for at least three seconds.
            GetComponent<Light>().intensity = GetComponent<Light>().intensity - Time.deltaTime * 10;
            
        }

    }
}
