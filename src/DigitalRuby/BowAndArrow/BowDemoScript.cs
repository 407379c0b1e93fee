/*
 * Destroys whatever collides with this object in 2D. Each frame it keeps Ground centered, one
 * viewport height below the camera's bottom edge.
 */
using UnityEngine;

namespace DigitalRuby.BowAndArrow
{
	public class BowDemoScript : MonoBehaviour {

		public GameObject Ground;
		void OnCollisionEnter2D(Collision2D coll) {
			Destroy(coll.gameObject);
		}
		void Start () 
		{
		}

		// Update is called once per frame
		void Update () 
		{
			this.Ground.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -1.0f, 0.0f));
		}
	
	}

}
