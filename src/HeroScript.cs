/*
 * Moves the hero through random idle, walk and think states. SetRandomState picks a state and
 * raises actionStart, and Update calls the matching handler every frame. Each handler does its
 * setup once while actionStart is set, then clears it and schedules the next SetRandomState with
 * Invoke, so the states keep chaining. A raised DelayRandomState puts the change off by 2 seconds,
 * keeping event text visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroScript : MonoBehaviour {
	// Variables 
	private float timeDelay;
	private Animator anim;
	private string thinkingMessage = string.Empty;
	private int walkingDir;
	private bool actionStart = true;

	private DialogScript RandomDialog;

	public float MaxMovementVelocity = 100f;
	public float MovementForceH = 600f;
	//vars
	public string State = "idle";

	void Start()
	{
		RandomDialog = GameObject.Find("Main Camera").GetComponent<DialogScript>();
		anim = GetComponent<Animator> ();
		timeDelay = Time.time;
		SetRandomState ();
	}

	void Update()
	{
		switch (State) {
			case "idle":
				GoIdle ();
				break;
			case "walk":
				GoRandomWalk();
				break;
			case "think":
				writeRandomThinkingMessage();
				break;
		}
		// The animation faces right for positive x velocity and left otherwise, which includes
		// standing still.
		anim.SetInteger ("Direction", rigidbody2D.velocity.x > 0 ? 1 : -1);
	}

	public void SetRandomState() {
		// The flag is cleared when the retry is scheduled, so the retry picks a state unless a new
		// event has raised the flag again.
		if (RandomDialog.DelayRandomState) {
			Invoke("SetRandomState",2);
			RandomDialog.DelayRandomState = false;
		} else {
			RandomDialog.HideText();
			IList<string> states = new List<string>() {
				"idle",
				"walk",
				"think"
			};
			State = states[Random.Range(0, states.Count)];
			actionStart = true;
		}
	}

	public void writeThinkingMessage(string message) {
		anim.SetBool ("isWalking", false);
		thinkingMessage = message;
		Invoke ("SetRandomState", 5f);
	}

	private void writeRandomThinkingMessage() {
		if (actionStart) {
			RandomDialog.ShowRandomText(new List<string>() {
				"It’s so sad that people are always jealous for each other. It’s frustrating.",
				"Why school can’t be as fun as in anime?",
				"I like animals more, they always listens to you and never leaves when you are upset and sad…"
			});
			writeThinkingMessage (string.Empty);
			actionStart = false;
		}
	}

	private void GoRandomWalk() {
		transform.localScale = new Vector2 (walkingDir, 1);
		if (actionStart) {
			anim.SetBool ("isWalking", true);
			IList<int> directions = new List<int>() {
				-1, 1
			};
			walkingDir = directions [Random.Range (0, directions.Count)];
			Debug.Log ("we go for a walk! directiom: " + walkingDir);
			actionStart = false;
			Invoke ("SetRandomState", 3f);
		}
		// Force is added only while the speed along walkingDir is below MaxMovementVelocity, which
		// caps speed in that direction; motion the opposite way counts as negative, so it always
		// gets force.
		if (walkingDir * rigidbody2D.velocity.x < MaxMovementVelocity) {
			Debug.Log("walking...");
			rigidbody2D.AddForce(Vector2.right * walkingDir * MovementForceH);
		}
	}

	private void GoIdle() {
		if (actionStart) {
			anim.SetBool ("isWalking", false);
			Debug.Log ("We idle!");
			Invoke ("SetRandomState", 3f);
			actionStart = false;
		}
	}

	private void OnCollisionEnter2D (Collision2D obj) {
		if (obj.gameObject.tag.Equals ("Border")) {
			// Hitting a Border reverses the walk, and the scale set at the top of GoRandomWalk
			// mirrors the sprite on the next frame.
			walkingDir = -walkingDir;
		}
	}
}
