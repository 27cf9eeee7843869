/*
 * Shows a closing text one sentence at a time: the text is split at periods into a queue. Space or
 * a left click shows the next sentence, and the object destroys itself once the queue is empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OutroScript : MonoBehaviour {

    private GUIStyle introStyle;
    public Font introFont;
    private string guiText = string.Empty;
    private IList<string> sentences;
    private int padding = Screen.width/24;
	// Use this for initialization
	private void Start () {
        introStyle = new GUIStyle();
        introStyle.font = introFont;
        introStyle.normal.textColor = new Color(255, 255, 255);
        introStyle.fontSize = Screen.width / 24;
        introStyle.wordWrap = true;
        introStyle.alignment = TextAnchor.MiddleCenter;

        guiText = "and so she went out.WHAT DO WE DO NOW???";

        // With one period and none at the end, this gives two sentences; the first is shown at
        // once.
        sentences = guiText.Split('.').ToList();
        guiText = string.Empty;
        
        PrintNextSentence();
    }

    void OnGUI()
    {
        GUI.Label(new Rect(padding, padding, Screen.width - (padding * 2), Screen.height - (padding * 2)), guiText, introStyle);
    }
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown("space") || Input.GetMouseButtonDown(0))
	    {
            PrintNextSentence();
	    }

	}

    private void PrintNextSentence()
    {
        if (sentences.Count > 0)
        {
            guiText = sentences[0];
            sentences.RemoveAt(0);
        }
        else
        {
            // The click after the last sentence removes the whole GameObject, and the label goes
            // with it.
            Destroy(gameObject);
        }
        
    }
}
