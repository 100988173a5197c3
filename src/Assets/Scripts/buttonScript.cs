/*
 * Carries the index sent to the game manager when this button is used.
 */
using UnityEngine;

public class buttonScript : MonoBehaviour
{
    public int buttonNum;
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
