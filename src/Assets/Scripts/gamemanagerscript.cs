/*
 * Holds the shared button flags and the paper pages the player reads. Pressing a button sets its
 * flag and shows the matching page, and the player script later closes whichever page is current.
 * Update ends the game once the player enters the finalcutscene box, asking the canvas to play the
 * final video a single time.
 */
using System.Collections.Generic;
using UnityEngine;

public class gamemanagerscript : MonoBehaviour
{
    public List<bool> buttons;

    public GameObject page1;
    public GameObject page2;
    public GameObject page3;
    public GameObject pageIntro;
    public GameObject pageGameOver;

    public GameObject currentpage; 


    bool gameisover;

    // Start is called before the first frame update
    void Start()
    {
        buttons = new List<bool>();

        // Twenty flags, indices 0 to 19. Door and button numbers must stay in that range.
        for (int i = 0; i < 20; i++)
        {
            buttons.Add(false);
        }
    }

    void Update()
    {

        if (gameisover == false && Physics.OverlapBox(transform.Find("finalcutscene").position, transform.Find("finalcutscene").localScale / 2, Quaternion.Euler(0, 0, 0), LayerMask.GetMask("player")).Length > 0)
        {
            GameObject.Find("Canvas").GetComponent<UIscript>().playfinalvideo();
            gameisover = true;
        }

    }

    public void introPage()
    {
        // Page number 4 selects pageIntro.
        openPage(4);
    }

    public void clickButton(int buttonNum)
    {
        // A button numbered 5 or more sets its flag but shows no page, since openPage only knows 1
        // to 4, and currentpage keeps its old value.
        buttons[buttonNum] = true;
        openPage(buttonNum);
    }

    public void closePage()
    {
        currentpage.SetActive(false);
    }

    void openPage(int pagenum)
    {
        if (pagenum == 1)
        {
            page1.SetActive(true);
            currentpage = page1;
        }
        else
        if (pagenum == 2)
        {
            page2.SetActive(true);
            currentpage = page2;
        }
        else
        if (pagenum == 3)
        {
            page3.SetActive(true);
            currentpage = page3;
        }
        else
        if (pagenum == 4)
        {
            pageIntro.SetActive(true);
            currentpage = pageIntro;
        }
    }
}
