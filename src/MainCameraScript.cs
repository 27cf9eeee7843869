using UnityEngine;

public class MainCameraScript : MonoBehaviour
{

	// The side of the Border touched: 1 right, -1 left, 0 none.
	private float Collided;
	public float ScrollSpeed = 10f;
	public float ScrollEdge = 100f;

	void Update () {

		// Touching a Border stops scrolling toward that border only. ScrollEdge is the edge's
		// width in pixels.
		if (Input.mousePosition.x >= Screen.width - ScrollEdge && Collided <= 0)
		{
			transform.Translate(Vector3.right * Time.deltaTime * ScrollSpeed);
		}

		if (Input.mousePosition.x <= 0 + ScrollEdge && Collided >= 0)
		{
			transform.Translate(Vector3.left * Time.deltaTime * ScrollSpeed);
		}
	}

	void OnTriggerEnter2D(Collider2D obj)
	{
		if (obj.gameObject.tag.Equals("Border"))
		{
			Collided = obj.transform.position.x > transform.position.x ? 1 : -1;
		}
	}

	void OnTriggerExit2D(Collider2D obj)
	{
		if (obj.gameObject.tag.Equals("Border"))
		{
			Collided = 0;
		}
	}
}
