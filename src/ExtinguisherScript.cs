/*
 * While the mouse is over the extinguisher it plays a spray sound and runs its child particle
 * system, and it stops the particles when the mouse leaves.
 */
using UnityEngine;

public class ExtinguisherScript : MonoBehaviour {
	public AudioClip GesinimoGarsas;
	private ParticleSystem ps;
	private AudioSource audioSource;

	void Start () {
		ps = GetComponentInChildren<ParticleSystem>();
		audioSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
	}

	void OnMouseEnter() {
		audioSource.PlayOneShot(GesinimoGarsas, 1f);
		ps.Play(true);
	}

	void OnMouseExit() {
		ps.Stop(true);
	}
}
