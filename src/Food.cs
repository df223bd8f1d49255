/*
 * Food that drifts down each frame, is eaten when the "mouse_pos" object comes within reach, or is
 * dropped uncounted below y -4.25; either way FoodManager is told before it is destroyed.
 */
using UnityEngine;

public class Food : MonoBehaviour 
{
	private float distance;
	private GameObject mousePosObj;
	private float speed = 0.1f;

	private void Start()
	{
		mousePosObj = GameObject.Find("mouse_pos");
		// Reach scales with player width but never goes below 0.15, e.g. scale 1 gives 1/2.1 ≈
		// 0.476.
		distance = Mathf.Max(((Player)FindObjectOfType(typeof(Player))).transform.localScale.x / 2.1f, 0.15f);
	}

	private void Update()
	{
		if( Vector2.Distance( transform.position, mousePosObj.transform.position ) < distance )
		{
			((FoodManager)FindObjectOfType(typeof(FoodManager))).EatFood();
			((FoodManager)FindObjectOfType(typeof(FoodManager))).MinusCurrentFood( gameObject );
			Destroy( gameObject );
		}
		else if( transform.position.y < -4.25 )
		{
			((FoodManager)FindObjectOfType(typeof(FoodManager))).MinusCurrentFood( gameObject );
			Destroy( gameObject );
		}
		else
		{
			transform.position = new Vector3( transform.position.x, transform.position.y - ( speed * Time.deltaTime ), transform.position.z );
		}
	}
}
