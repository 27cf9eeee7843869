/*
 * Shows an intro story one sentence at a time over the whole screen, then removes itself. Start
 * splits the story on periods into a queue and shows the first piece, and each space press or left
 * click shows the next. OnGUI draws the current piece and hides the shared dialog box every frame
 * while the intro is up. Once the queue is empty, the next input destroys the object, which ends
 * both.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class BlackForegroundScript : MonoBehaviour {
	private IList<string> sentences;
	private DialogScript dialog;
	private GUIStyle introStyle;
	public Font introFont;

	string guiText = string.Empty;
	/// <summary>
	/// This is set once when the component is created, from the screen width at that moment; a
	/// 1280-pixel screen gives 40 pixels on every side.
	/// </summary>
	int padding = Screen.width/32;

	void Start() {
		dialog = GameObject.Find("Main Camera").GetComponent<DialogScript>();
		introStyle = new GUIStyle();
		introStyle.font = introFont;
		introStyle.normal.textColor = new Color(255, 255, 255);
		introStyle.fontSize = Screen.width / 32;
		introStyle.wordWrap = true;
		introStyle.alignment = TextAnchor.MiddleCenter;

		guiText = "So once there was a girl who was a normal like everyone else, she loved school, had lots of friends and was full of dreams and had high expectations about her future.Her name was Mori.But one day she transferred to another school in a different city.Mori didn’t make any friends there, other students were rude and started bullying her for no reason.Her grades started to drop and she stopped going outside.Her family was angry and disappointed. Mori wouldn’t even meet with her old friends anymore.The girl became isolated and alone never leaving her room.But she was fine with that as she could lock herself in a new – virtual world of anime and games.One day, as Mori herself understood that her life is going down and she decided to go outside.But Mori couldn’t do it anymore.She would just find any excuse to stay home no matter what.Help Mori leave the house";
		// Splitting on '.' drops the periods, and the text after the last period becomes the final
		// piece, so the queue holds one piece per period plus one.
		sentences = guiText.Split('.').ToList();
		guiText = string.Empty;
		PrintNextSentence();
		

	}

	void OnGUI() {
		dialog.HideText();
		GUI.Label(new Rect(padding, padding, Screen.width - padding*2, Screen.height - padding*2), guiText, introStyle);
	}

	private void Update() {
		if (Input.GetKeyDown("space") || Input.GetMouseButtonDown(0)) {
			PrintNextSentence();
		}
	}

	private void PrintNextSentence() {
		if (sentences.Count > 0) {
			guiText = sentences[0] + ". ";
			sentences.RemoveAt(0);
		} else {
			Destroy(gameObject);
		}
	}
}
