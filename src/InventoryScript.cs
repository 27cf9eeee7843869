/*
 * Keeps the list of picked-up objects and draws them as framed icons along the top edge, from
 * right to left. Other scripts add, check and remove items through the public list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryScript : MonoBehaviour {
	public Texture ItemFrameObject;

	public List<GameObject> Items = new List<GameObject>();
	public bool IsFaceWashed;

	void OnGUI() {
		for (int i=0; i< Items.Count; i++) {
			int multiplier = Screen.width/10;
			int padding = 10;
			Texture2D itemTexture = Items[i].GetComponent<SpriteRenderer>().sprite.texture;
			if (itemTexture != null) {
				// Item i sits i + 1 slots from the right edge. On a 1000-pixel screen each slot is
				// 110 wide, so item 0 starts at x 890.
				GUI.DrawTexture(new Rect(Screen.width - (i + 1)*(padding + multiplier), padding, multiplier, multiplier), ItemFrameObject);
				GUI.DrawTexture(new Rect(Screen.width - (i + 1)*(padding + multiplier), padding, multiplier, multiplier), itemTexture);
			}
			Debug.Log(Items[i].tag);
		}
	}

	public void AddItem(GameObject item) {
		Items.Add(item);
	}
}
