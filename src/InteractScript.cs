/*
 * Gives a scene object mouse behaviour: a hover tint, pick-up into the shared inventory, a random
 * dialog line on click release, and optional dragging. DoorScript turns IsPickable on as puzzle
 * stages are reached, and BookPcScript turns IsInteractable off once the computer is used.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractScript : MonoBehaviour {

	public bool IsInteractable = true;
	public bool IsPickable;
	public bool IsDragable;

	public AudioClip YourSound;

	private InventoryScript inventory;
	private AudioSource audioSource;
	private DialogScript RandomDialog;



	private Vector3 screenPoint;
	private Vector3 curScreenPoint;
	private Vector3 scanPos;

	private float startZpos;

	public List<string> randomText;

	void Start() {
		inventory = GameObject.Find("Main Camera").GetComponent<InventoryScript>();
		audioSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		startZpos = gameObject.transform.position.z;
		RandomDialog = GameObject.Find("Main Camera").GetComponent<DialogScript>();
	}

	void OnMouseOver () { 
		if (IsInteractable) {
			Color hoverColor = new Color();
			hoverColor.r = 0.6f;
			hoverColor.g = 0.6f;
			hoverColor.b = 1;
			// Pickable objects get a slightly transparent tint, with alpha 0.8, so they look
			// different from objects that are only interactive.
			hoverColor.a = IsPickable ? 1 - 0.2f : 1;
			renderer.material.color = hoverColor;
			if (IsPickable && Input.GetMouseButtonDown(0)) {
				// Deactivating hides the object and keeps it out of later tag searches, while the
				// inventory keeps the reference for drawing and tag checks.
				gameObject.SetActive(false);
				inventory.AddItem(gameObject);
				audioSource.PlayOneShot(YourSound, 1f);
			}
		}
	}
	
	void OnMouseExit () {
		renderer.material.color = new Color (1, 1, 1, 1); // sets the color to normal
		transform.position = new Vector3(transform.position.x, transform.position.y, startZpos);
	}

	void OnMouseUp () {
		if (IsInteractable && randomText.Count > 0) {
			RandomDialog.ShowRandomEventText(randomText);
		}
	}

	void OnMouseDrag() {
		if (IsDragable) {
			// scanPos keeps its default value, so it only gives the depth for converting the mouse
			// position. The z is then pinned at -0.1 while dragging, and OnMouseExit restores the
			// starting depth.
			screenPoint = Camera.main.WorldToScreenPoint(scanPos);
			curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint);
			transform.position = new Vector3(transform.position.x, transform.position.y, -0.1f);
		}
	}
}
