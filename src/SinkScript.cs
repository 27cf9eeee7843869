/*
 * While the mouse is over this object, its sound and the child particle system, nested ones
 * included, play; both stop when the pointer leaves.
 */
using UnityEngine;

public class SinkScript : MonoBehaviour {

    private ParticleSystem ps;
    private AudioSource audioSource;
	// Use this for initialization
	void Start () {
	    ps = GetComponentInChildren<ParticleSystem>();
        audioSource = GetComponent<AudioSource>();
	}

    void OnMouseEnter()
    {
        audioSource.Play();
        ps.Play(true);
    }

    void OnMouseExit()
    {
        audioSource.Stop();
        ps.Stop(true);
    }
}
