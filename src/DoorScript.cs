/*
 * Drives the main puzzle: each click on the door walks a chain of stages in a fixed order and
 * checks the inventory for what each stage needs. Once a stage flag is set it stays set, so every
 * click rechecks the chain from the start and falls through to later stages in the same click.
 * Each stage that is reached makes its next items pickable and shows a hint. Each hint replaces
 * the previous text, so the last stage reached decides what is shown. Once the computer has
 * burned, a click loads the ending scene.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class DoorScript : MonoBehaviour {
	private InventoryScript inventory;
	private DialogScript dialog;
	private ReSkinAnimationScript ReSkin;
	private BookPcScript Burn;
	private InteractScript Control;
	private bool DoorUnlocked;
	private bool MoriFed;
	private bool MoriClean;
	private bool SocksOn;
	private bool ShoesOn;
	private bool GotBag;
	private bool GotManga;
	private bool GotMoney;
	private bool CatFed;
	private bool GotMp3;
	public bool HusbandoSecure;


	// Use this for initialization
	void Start () {
		inventory = GameObject.Find("Main Camera").GetComponent<InventoryScript>();
		dialog = GameObject.Find("Main Camera").GetComponent<DialogScript>();
		ReSkin = GameObject.Find("Hero").GetComponent<ReSkinAnimationScript>();
		Burn = GameObject.Find("BookPc").GetComponent<BookPcScript>();
		Control = GameObject.Find("Noodles").GetComponentInChildren<InteractScript>();
	}

	void OnMouseDown() {
		Debug.Log("click");
		// With an empty inventory the locked-door lines show, but any later stage that is already
		// reached overwrites them within the same click.
		if (inventory.Items.Count == 0) {
			dialog.ShowRandomEventText(new List<string>() {
				"There are people outside, there’s no way I can survive there",
				"Leave me alone…",
				"You really don’t want to play this game…",
				"Can’t find my keys, I guess I won’t go outside.",
				"I need my keys so I could unlock the door.",
				"I won’t jump through the window and the door is locked, I need a key to open them."
			});
		}
		if (inventory.Items.Any(item => item.tag.Equals("Key"))) {
			DoorUnlocked = true;
			inventory.Items.RemoveAll(item => item.tag.Equals("Key"));
			dialog.ShowRandomEventText("DOOR HAS BEEN UNLOCKED");
		}
		if (DoorUnlocked) {
			// Noodles become pickable only from this point, so they cannot be collected before the
			// door is unlocked.
			ControlChange("Noodles");
			dialog.ShowRandomEventText(new List<string>() {
				"No way I’m going outside.",
				"I don’t want to do this… I’d rather just go back to sleep…",
				"I’m hungry… Feed me…",
				"I’m hungry! How do you expect me going outside with empty stomach?"
			});
			if (inventory.Items.Any(item => item.tag.Equals("Noodles"))) {
				MoriFed = true;
				inventory.Items.RemoveAll(item => item.tag.Equals("Noodles"));
				dialog.ShowRandomEventText("MORI IS FED... SO OP");
			}
		}
		if (MoriFed) {
			dialog.ShowRandomEventText(new List<string>() {
				"How about, no?",
				"No way!!",
				"I can’t go with my face like this."
			});
			// This stage checks the IsFaceWashed flag instead of an inventory item, so nothing is
			// removed.
			if (inventory.IsFaceWashed) {
				MoriClean = true;
				dialog.ShowRandomEventText("WOW... SUCH CLEAN... MUCH PRETTY");
			}
		}
		if (MoriClean) {
			ControlChange("Sock");
			ControlChange("Shoe");
			dialog.ShowRandomEventText(new List<string>() {
				"What if I accidentally slip on grass and smash my head?",
				"Why?",
				"My feet are cold, I guess first I should put my socks on."});
			// One Sock gives a complaint. Two put the socks on, switch the hero to the second
			// sprite set and remove both. Three or more match neither branch.
			if (inventory.Items.Where(item => item.tag.Equals("Sock")).Count() == 1) {
				dialog.ShowRandomEventText("I can’t go with one sock, you know.");
			}
			if (inventory.Items.Where(item => item.tag.Equals("Sock")).Count() == 2){
				SocksOn = true;
				ReSkin.SkinSheetNameWalk = "walk2";
				ReSkin.SkinSheetNameIdle = "idle2";
				inventory.Items.RemoveAll(item => item.tag.Equals("Sock"));
			}
		}
		if (SocksOn) {
			dialog.ShowRandomEventText(new List<string>() {
				"I need to put on my shoes now.",
				"If it’s really a must, then I need to find my shoes, I guess…"
			});
			if (inventory.Items.Where(item => item.tag.Equals("Shoe")).Count() == 1) {
				dialog.ShowRandomEventText("I need another shoe.");
			}
			// Shoes follow the same two-of-a-kind rule as socks, and a pair switches the hero to
			// the third sprite set.
			if (inventory.Items.Where(item => item.tag.Equals("Shoe")).Count() == 2){
				ShoesOn = true;
				ReSkin.SkinSheetNameWalk = "walk3";
				ReSkin.SkinSheetNameIdle = "idle3";
				inventory.Items.RemoveAll(item => item.tag.Equals("Shoe"));
			}
		}
		if (ShoesOn) {
			ControlChange("Bag");
			dialog.ShowRandomEventText(new List<string>() {
				"There’s no need to go anywhere, I have everything I need here.",
				"Haha, you must be joking!",
				"I need to take my bag.",
				"In my bag are lots of stuff I need to survive the outside.",
				"My bag is my survival."
			});
			if (inventory.Items.Any(item => item.tag.Equals("Bag"))) {
				GotBag = true;
				inventory.Items.RemoveAll(item => item.tag.Equals("Bag"));
			}
		}
		if (GotBag) {
			ControlChange("Manga");
			dialog.ShowRandomEventText(new List<string>() {
				"I won’t go… Leave me alone…",
				"Sorry, not going to happen.",
				"You know, you could be playing something else.",
				"I forgot to take my manga volumes with me, I can’t leave without them.",
				"I need to finish the chapter!",
				"What if I get bored? I need to take my manga."
			});
			// Two Manga items are needed; with only one, just the stage hint shows.
			if (inventory.Items.Where(item => item.tag.Equals("Manga")).Count() == 2) {
				GotManga = true;
				inventory.Items.RemoveAll(item => item.tag.Equals("Manga"));
			}
		}
		if (GotManga) {
			ControlChange("CatFood");
			ControlChange("Cat");
			dialog.ShowRandomEventText(new List<string>() {
				"Shhh… You heard this too? It’s a sound of a new anime episode I was waiting for!",
				"What if I get lost and can’t come back home?",
				"I need to feed my cat, I forgot that I even have one, she must be starving.",
				"You poor poor animal.",
				"My cat must be hungry…",
				"She’s been sleeping somewhere for weeks.",
				"Here, kitty kitty, where are you? Come out!"
			});
			// Cat and CatFood are counted together, so any two items with these tags pass, for
			// example two CatFood.
			if (inventory.Items.Count(item => item.tag.Equals("Cat") || item.tag.Equals("CatFood")) == 2) {
				CatFed = true;
				inventory.Items.RemoveAll(item => item.tag.Equals("Cat") || item.tag.Equals("CatFood"));
			}
		}
		if (CatFed) {
			ControlChange("MP3");
			dialog.ShowRandomEventText(new List<string>() {
				"Why should I?",
				"People are scary...",
				"I can’t leave without my mp3 player, I’ll get bored.",
				"I don’t like the soundtrack of outside, I need my music with me everywhere."
			});
			if (inventory.Items.Any(item => item.tag.Equals("MP3"))) {
				GotMp3 = true;
				ReSkin.SkinSheetNameIdle = "idle4";
				ReSkin.SkinSheetNameWalk = "walk4";
				inventory.Items.RemoveAll(item => item.tag.Equals("MP3"));
			}
		}
		if(GotMp3) {
			ControlChange("Husbando");
			dialog.ShowRandomEventText(new List<string>() {
				"What if a titan appears and eats me? Outside is a dangerous place, you know…",
				"Meh. I just don’t feel like it.",
				"I can’t leave without my “husbando”!",
				"“Husbando” is love, “husbando” is life."
			});
			if (inventory.Items.Any(item => item.tag.Equals("Husbando"))) {
				// BookPcScript reads this public flag before it lets the computer be clicked and
				// set on fire.
				HusbandoSecure = true;
				inventory.Items.RemoveAll(item => item.tag.Equals("Husbando"));
			}
		}
		if (HusbandoSecure) {
			dialog.ShowRandomEventText(new List<string>() {
				"Maybe I don’t actually need to go outside?",
				"Even if my house were on fire I would not leave.",
				"My computer will get very lonely if I leave him all alone… I think first I should turn it off before I go."
			});
		}
		// This is checked after the whole chain, so while the computer burns this hint replaces
		// any stage hint.
		if (Burn.onFlames) {
			dialog.ShowRandomEventText(new List<string>() {
				"I need to stop fire first…",
				"My computer is burning!!! My whole life is in it!!! Stop the fire!!!"
			});
		}
		if (Burn.burned) {
			// Once the fire is out, the next door click loads the scene named EndingScene.
			Application.LoadLevel("EndingScene");
		}
	}

	/// <summary>
	/// Sets IsPickable on every object with the tag. FindGameObjectsWithTag returns only active
	/// objects, so items already picked up, which are deactivated, are skipped. Each object it
	/// finds needs an InteractScript, or the assignment throws.
	/// </summary>
	private void ControlChange(string taggy) {
		GameObject[] gObjs = GameObject.FindGameObjectsWithTag(taggy);
		Debug.Log("We found " + gObjs.Count() + " objects with tag "+ taggy +"!");
		foreach (GameObject gObj in gObjs)
		{
			if (gObj != null) {
				gObj.GetComponent<InteractScript>().IsPickable = true;
			}
		}
	}
}
