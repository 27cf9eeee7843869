using UnityEngine;

/// <summary>
/// Plays a sound and sprays particles only while the mouse is over it. Dragging is handled by
/// InteractScript.
/// </summary>
public class ExtinguisherScript : MonoBehaviour {
	public AudioClip GesinimoGarsas;
	private ParticleSystem ps;
	private AudioSource audioo;

	void Start () {
		ps = GetComponentInChildren<ParticleSystem>();
		audioo = GameObject.Find("Main Camera").GetComponent<AudioSource>();
	}

	void OnMouseEnter() {
		audioo.PlayOneShot(GesinimoGarsas, 1f);
		ps.Play(true);
	}

	void OnMouseExit() {
		ps.Stop(true);
	}
}
