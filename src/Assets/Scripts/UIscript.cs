/*
 * Plays the intro video and, when asked, the final video on child objects of this canvas, then
 * hands control to the game manager. Start freezes game time. Update watches the intro player, and
 * once a key is pressed or playback stops it hides the video, turns on background noise and opens
 * the intro page.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class UIscript : MonoBehaviour
{
    public VideoClip finalclip;
    // Start is called before the first frame update
    void Start()
    {
        // Time stays frozen until the player script sets it back to 1 when the open page is
        // closed.
        Time.timeScale = 0f;
    }

    public void playfinalvideo()
    {
        transform.Find("introvid").GetComponent<VideoPlayer>().clip = finalclip;

        transform.Find("introvid").gameObject.SetActive(true);
        transform.Find("RawImage").gameObject.SetActive(true);
        transform.Find("introvid").GetComponent<VideoPlayer>().Play();

        // Once set, Update no longer treats the end of the final video as the end of the intro.
        disabled = true;
    }

    bool disabled;
    // Update is called once per frame
    void Update()
    {
        if(disabled == false && transform.Find("introvid").gameObject.activeSelf)
        {
            if (Input.anyKeyDown || transform.Find("introvid").GetComponent<VideoPlayer>().isPlaying == false)
            {
                transform.Find("introvid").gameObject.SetActive(false);
                transform.Find("RawImage").gameObject.SetActive(false);

                GameObject.Find("GameManager").transform.Find("backgroundNoise").gameObject.SetActive(true);

                GameObject.Find("GameManager").GetComponent<gamemanagerscript>().introPage();
            }
        }
    }
}
