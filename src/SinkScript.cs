using UnityEngine;

public class SinkScript : MonoBehaviour {

    private ParticleSystem ps;
    private AudioSource audioo;
	// Use this for initialization
	void Start () {
	    ps = GetComponentInChildren<ParticleSystem>();
        audioo = GetComponent<AudioSource>();
	}

    /// <summary>
    /// Sound and particles play only while the cursor is over the sink. Passing true includes child
    /// particle systems.
    /// </summary>
    void OnMouseEnter()
    {
        audioo.Play();
        ps.Play(true);
    }

    void OnMouseExit()
    {
        audioo.Stop();
        ps.Stop(true);
    }
}
