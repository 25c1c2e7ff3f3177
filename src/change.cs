/*
 * Shows and hides interface objects according to the tap count that kicktec and knockDoor keep
 * under the PlayerPrefs key "tap". Update reapplies stage rules every frame: the first object
 * below 100, the second from 100, the plus button from 250, and the end screen with replay from
 * 1000. ClickOpenPanel toggles the menu of attack buttons, and Replay zeroes the count so the next
 * Update returns to the first stage.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class change : MonoBehaviour
{
    public GameObject first;
    public GameObject second;
    public Button plus;
    public GameObject panel;
    public Button elec;
    public Button fish;
    public Button stab;
    public GameObject end;
    public Button replay;
    public Button punch;
    public GameObject mask;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A missing key reads as 0, which falls in the first stage.
        int tap = PlayerPrefs.GetInt("tap");
        if (tap < 100)
        {
            first.SetActive(true);
            second.SetActive(false);
            plus.gameObject.SetActive(false);
            punch.gameObject.SetActive(false);
            panel.SetActive(false);
            mask.SetActive(false);
        }

        if (tap >= 100 && tap < 250)
        {
            first.SetActive(false);
            second.SetActive(true);
            plus.gameObject.SetActive(false);
            panel.SetActive(false);
            punch.gameObject.SetActive(false);
            mask.SetActive(false);
        }

        // From 250 on, Update stops forcing the panel, mask and menu buttons off, so whatever
        // state ClickOpenPanel sets persists.
        if(tap >= 250)
        {
            first.SetActive(false);
            second.SetActive(true);
            plus.gameObject.SetActive(true);
        }

        else
        {
            elec.gameObject.SetActive(false);
        }

        // For example, at tap 500 fish is left to the panel state while stab is still hidden every
        // frame.
        if(tap < 450)
        {
            fish.gameObject.SetActive(false);
        }

        if(tap < 700)
        {
            stab.gameObject.SetActive(false);
        }

        // Runs last, so at 1000 and above it overrides the plus button that the block above just
        // showed.
        if (tap >= 1000)
        {
            end.SetActive(true);
            replay.gameObject.SetActive(true);
            plus.gameObject.SetActive(false);
            panel.SetActive(false);
            elec.gameObject.SetActive(false);
            fish.gameObject.SetActive(false);
            stab.gameObject.SetActive(false);
            punch.gameObject.SetActive(false);
            mask.SetActive(false);
        }
        else
        {
            end.SetActive(false);
            replay.gameObject.SetActive(false);
        }
    }

    public void ClickOpenPanel() 
    {
        int tap = PlayerPrefs.GetInt("tap");
        // Opening reveals fish only from 450 and stab only from 700, while closing hides the whole
        // menu and its mask.
        if (panel.activeSelf == false)
        {
            panel.SetActive(true);
            mask.SetActive(true);
            elec.gameObject.SetActive(true);
            if (tap >= 450)
            {
                fish.gameObject.SetActive(true);
            }
            else 
            {
                fish.gameObject.SetActive(false);
            }

            if (tap >= 700)
            {
                stab.gameObject.SetActive(true);
            }

            else
            {
                stab.gameObject.SetActive(false);
            }
            punch.gameObject.SetActive(true);

        }
        else 
        {
            panel.SetActive(false);
            elec.gameObject.SetActive(false);
            fish.gameObject.SetActive(false);
            stab.gameObject.SetActive(false);
            punch.gameObject.SetActive(false);
            mask.SetActive(false);
        }
    }

    public void Replay()
    {
        PlayerPrefs.SetInt("tap", 0);
    }
}
