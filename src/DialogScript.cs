/*
 * Holds the single dialog line drawn in a box at the top left of the screen. Other scripts set it
 * with ShowText or its random variants and clear it with HideText, and OnGUI draws it only while
 * it is shown. The event variants also raise DelayRandomState, which makes HeroScript postpone its
 * next random state change.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogScript : MonoBehaviour {
	private bool shouldShow;
	public bool DelayRandomState;
	private GUIStyle fontStyle;
	public Texture textAreaTexture;


	string text = string.Empty;

	// Use this for initialization
	void Start () {
		fontStyle = new GUIStyle();
		fontStyle.normal.textColor = new Color(255, 255, 255);
		fontStyle.fontSize = Screen.width / 84;
		fontStyle.wordWrap = true;
	}

	void OnGUI() {
		HikkiDialog();
	}

	void HikkiDialog() {
		if (shouldShow) {
			GUI.skin.textArea.normal.background = null;
			GUI.skin.textArea.active.background = null;
			GUI.skin.textArea.onHover.background = null;
			GUI.skin.textArea.hover.background = null;
			GUI.skin.textArea.onFocused.background = null;
			GUI.skin.textArea.focused.background = null;
			GUI.DrawTexture(new Rect(10, 10, Screen.width/3 - 10, Screen.height/7 + 10), textAreaTexture, ScaleMode.ScaleToFit);
			GUI.TextArea(new Rect(200, 50, Screen.width/3 - 250, Screen.height/7 + 60), text, fontStyle);
		}
	}

	public void ShowText(string item) {
		text = item;
		shouldShow = true;
	}

	public void ShowRandomText(List<string> items) {
		// Random.Range with int arguments excludes the upper bound, so an index from 0 to Count -
		// 1 is picked; an empty list gives index 0, which is out of range.
		ShowText(items[Random.Range(0, items.Count)]);
	}

	public void ShowRandomEventText(string item) {
		ShowText(item);
		DelayRandomState = true;
	}

	public void ShowRandomEventText(List<string> items) {
		ShowRandomText(items);
		DelayRandomState = true;
	}

	public void HideText() {
		text = string.Empty;
		shouldShow = false;
	}
}
