using UnityEngine;

public class MainCameraScript : MonoBehaviour
{

	private bool Collided;
	public float ScrollSpeed = 10f;
	public float ScrollEdge = 100f;

	void Update () {

		// Collided blocks scrolling in both directions, not just toward the border that was
		// touched.
		if (Input.mousePosition.x >= Screen.width - ScrollEdge*100f && !Collided)
		{
			transform.Translate(Vector3.right * Time.deltaTime * ScrollSpeed);
		}

		if (Input.mousePosition.x <= 0 + ScrollEdge * 100f && !Collided)
		{
			transform.Translate(Vector3.left * Time.deltaTime * ScrollSpeed);
		}
	}

	void OnTrigerEnter2D(Collision2D obj)
	{
		if (obj.gameObject.tag.Equals("Border"))
		{
			Collided = true;
		}
	}

	void OnTrigerExit2D(Collision2D obj)
	{
		if (obj.gameObject.tag.Equals("Border"))
		{
			Collided = false;
		}
	}
}
