/*
 * Runs the computer-burning sequence. Once DoorScript reports HusbandoSecure, a click release
 * plays a sound, swaps in the burned sprite and starts the child particle systems as fire 1.5
 * seconds later. An Extinguisher collider touching the object while it burns stops the particles
 * and marks it burned, and Update then tints it dark red. DoorScript reads onFlames and burned.
 */
using UnityEngine;
using System.Collections.Generic;

public class BookPcScript : MonoBehaviour {
	public bool onFlames;
	public bool burned;
	private IList<ParticleSystem> particleSystems;
	public Sprite BurnedSprite;
	public AudioClip FireSound;
	public AudioClip ComputerSound;
	private AudioSource audioSource;
	private Color burnColor = new Color(40f / 255f, 0, 0, 1);
	private DoorScript doorscr;

	void Start () {
		particleSystems = GetComponentsInChildren<ParticleSystem>();
		audioSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		doorscr = GameObject.FindGameObjectWithTag("Door").GetComponentInChildren<DoorScript>();
	}

	void OnMouseOver() {
		// The IsInvoking, onFlames and burned checks keep a second click from restarting the
		// sequence before the fire starts, while it is burning or after it has burned.
		if (Input.GetMouseButtonUp(0) && !IsInvoking("SetFire") && !onFlames && !burned && doorscr.HusbandoSecure) {
			audioSource.PlayOneShot(ComputerSound, 1f);
			GetComponent<InteractScript>().IsInteractable = false;
			GetComponent<SpriteRenderer>().sprite = BurnedSprite;
			Invoke("SetFire", 1.5f);
		}
	}

	private void OnTriggerStay2D(Collider2D col) {
		if (col.tag.Equals("Extinguisher") && onFlames) {
			burned = true;
			onFlames = false;
			// Passing true to Stop also stops nested child systems.
			foreach (ParticleSystem parti in particleSystems) {
				parti.Stop(true);
			}
		}
	}

	private void Update() {
		if (burned) {
			renderer.material.color = burnColor;
		}
	}

	void SetFire() {
		onFlames = true;
		audioSource.PlayOneShot(FireSound, 1f);
		foreach (ParticleSystem parti in particleSystems) {
			parti.Play(true);
		}
	}

}
