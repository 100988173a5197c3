/*
 * Keeps the camera at a fixed offset, 15 units above and 1 unit behind the player, every frame.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour
{
    public Transform player;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.position + new Vector3(0f, 15f, -1f);
    }
}
