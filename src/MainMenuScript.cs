/*
 * Draws the title menu with Unity's immediate-mode GUI: each OnGUI pass draws either the three
 * menu buttons or the credits text with a back button. Two flags choose which screen, and the
 * Credits and back buttons flip both together.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
    private bool _isCredits;
    private bool _isMainMenu = true;

	// Use this for initialization
	private void Start () {

	}
	
	// Update is called once per frame
	private void Update () {

	}

    private void OnGUI()
    {
        HikkiMenu();
        CreditsMenu();

        // The back button is drawn, and so clickable, only while credits show; a click brings the
        // menu back on the next GUI pass.
        if (_isCredits && GUI.Button(new Rect(10, Screen.height - 30, 100, 40), "back"))
        {
            _isCredits = false;
            _isMainMenu = true;
        }
    }

    private void HikkiMenu()
    {
        if (_isMainMenu)
        {
            // Buttons share one column at a sixth of the width and step 80 pixels down; e.g. a
            // 600-pixel-high screen puts them at y 250, 330 and 410.
            if (
                GUI.Button(
                    new Rect(Screen.width/6, Screen.height/2 - 50, (Screen.width/6) + 70, Screen.height/10),
                    "New game"))
            {
                Application.LoadLevel("MainScene");
            }

            if (
                GUI.Button(
                    new Rect(Screen.width/6, Screen.height/2 + 30, (Screen.width/6) + 70, Screen.height/10),
                    "Credits"))
            {
                _isCredits = true;
                _isMainMenu = false;
            }
            if (
                GUI.Button(
                    new Rect(Screen.width / 6 , Screen.height / 2 + 110, (Screen.width / 6) + 70, Screen.height / 10), 
                    "Exit"))
            {
                Application.Quit();
            }   
        }
    }

    private void CreditsMenu()
    {
        if (_isCredits)
        {
            GUI.Label(new Rect(Screen.width/6, Screen.height/4, Screen.width*2/3, Screen.height/2), "Credits: made by the game's makers. Thank you for playing!");
        }
    }
}
