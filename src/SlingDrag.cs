using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drag-and-release slingshot that fires stones from a pool and counts shots against StoneLimit.
/// </summary>
public class SlingDrag : MonoBehaviour
{
		public Transform Line_1_Start; //Slingshot Line Start 1
		public Transform Line_1_End;//Slingshot Line End 1
		public Transform Line_2_Start;//Slingshot Line Start 2
		public Transform Line_2_End;//Slingshot Line End 2
		public LineRenderer Line_1;//Line Renderer 1
		public LineRenderer Line_2;//Line Renderer 2
		public Vector3 defaultpos;//Default position of object
		public GameObject DummyStone;//dummy Stone used for lookts
		public Transform FiXMiddle;//center object usedfor direction calculation
		public float MinX, MaxX, MinY, MaxY;//Draging limit of Slingshot
		public Transform ShlingAIM;//shinglshot Aim
		public List<GameObject> Freelist;//list of free stone
		public List<GameObject> Uselist;//lits of Uset stone
		public static SlingDrag Instance;//Slingdrag class instance
		public int StoneCounter;//Counter for how many stones is Shooted
		public bool IsPowerStone;//is power Stone
		public int StoneLimit = 30;//how many stone we can Shoot
		public TextMesh StoneCounterTx1;//Stone counter Text 1
		public TextMesh StoneCounterTx2;//Stone counter Text 2

		private Vector3 screenPoint;
		private Vector3 offset;
		public Vector3 DownPos;
		public Vector3 UpPos;

		public  GameObject prefab;// stone prefab

		void Awake ()
		{
				Instance = this;
		}
		// Use this for initialization
		void Start ()
		{//Setting Slingshot position and line renderer
				Line_1.SetPosition (0, Line_1_Start.position);
				Line_1.SetPosition (1, Line_1_End.position);
				Line_2.SetPosition (0, Line_2_Start.position);
				Line_2.SetPosition (1, Line_2_End.position);
				Line_1.SetWidth (0.2f, 0.5f);
				Line_2.SetWidth (0.2f, 0.5f);
				//Assigning position of slingshot
				defaultpos = transform.position;
				//Making free pool of stone
				for (int i=0; i<45; i++) {
						GameObject Obj = Instantiate (prefab, transform.position, Quaternion.identity);
						Obj.GetComponent<Rigidbody> ().isKinematic = false;
						Obj.SetActive (false);
						Freelist.Add (Obj);
				}
		}
		//Updating Slingshot lines
		void Update ()
		{
				// Redrawn every frame because the line ends follow the sling while it is dragged.
				Line_1.SetPosition (0, Line_1_Start.position);
				Line_1.SetPosition (1, Line_1_End.position);
				Line_2.SetPosition (0, Line_2_Start.position);
				Line_2.SetPosition (1, Line_2_End.position);
		}
		//when user taps on slingshot
		void OnMouseDown ()
		{
				screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);

				// Keeps the gap between grab point and sling so the sling does not jump to the
				// cursor; screenPoint.z keeps the sling's depth.
				offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
				DownPos = gameObject.transform.position;
		}
		//while draging Slingshot
		void OnMouseDrag ()
		{
				Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
				Vector3 DesirePos = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
				// Keeps the pulled sling inside the MinX..MaxX, MinY..MaxY box.
				DesirePos.x = Mathf.Clamp (DesirePos.x, MinX, MaxX);
				DesirePos.y = Mathf.Clamp (DesirePos.y, MinY, MaxY);
				transform.position = DesirePos;
		}
		//While slingshot release
		void OnMouseUp ()
		{
				UpPos = gameObject.transform.position;
				// Pull vector from the released sling back to the centre; its length sets the shot
				// power.
				Vector3 Dir = FiXMiddle.position - UpPos;
				if (StoneCounter < StoneLimit) {
						float Distance = Dir.magnitude;
						//Minimum power constraint
						if (Distance > 3.5f) {
								// Throws if Freelist is empty.
								GameObject Stone = Freelist [0];
								Freelist.RemoveAt (0);
								Uselist.Add (Stone);
								Stone.SetActive (true);
								//Only a stone fired as special power stone is a power stone; a reused one is not
								Stone.GetComponent<CollisionController> ().IsPowerStone = IsPowerStone;
								// BackToPool leaves stones kinematic, and kinematic bodies ignore
								// AddForce, so this must come before the force.
								Stone.GetComponent<Rigidbody> ().isKinematic = false;
								// Force grows with pull length: a 4-unit pull gives a force of 80.
								Stone.GetComponent<Rigidbody> ().AddForce (Dir * 20.0f);
								DummyStone.SetActive (false);
								// Hides the dummy stone for 0.25 s so it does not overlap the
								// stone just fired.
								Invoke ("lateOn", 0.25f);
								SoundManager.Instance.SlingShoot ();

								//Checking power Stone its increass the stone counter else not
								if (IsPowerStone) {
										IsPowerStone = false;
								} else {
										StoneCounter++;

								}
								//Checking level limit reaches at limit or not
								if (StoneCounter == StoneLimit) {
										Invoke ("LateLevelUp", 2f);
							
								}
					
						}
				} else {
						//Level complete this lebel reaches at stone limit
						Debug.Log ("Level Complete Sling");
						// IsLevelCompleted makes CheckLevelCompletion run once, whether this path
						// or LateLevelUp gets there first.
						if (!GamePoolManager.IsLevelCompleted) {
								GamePoolManager.IsLevelCompleted = true;
				
								GamePoolManager.Instance.CheckLevelCompletion ();
				
						}

				}

				// Shows the shots left: limit 30 with 12 fired shows 18.
				StoneCounterTx1.text = (StoneLimit - StoneCounter).ToString ();
				StoneCounterTx2.text = (StoneLimit - StoneCounter).ToString ();
				transform.position = defaultpos;
		}

		public void LateLevelUp ()
		{
				if (!GamePoolManager.IsLevelCompleted) {
						GamePoolManager.IsLevelCompleted = true;
			
						GamePoolManager.Instance.CheckLevelCompletion ();
			
				}
		
		}

		void lateOn ()
		{
				DummyStone.SetActive (true);
		}
	
		Vector2 Distance (Vector3 StartPos, Vector3 Endpos)
		{
				return new Vector2 (StartPos.x, StartPos.y) - new Vector2 (Endpos.x, Endpos.y);
		}
		//When Stone hit obstacle og Gunner backing it to free list
		public void BackToPool (GameObject obj)
		{
				Debug.Log ("Call");
				Uselist.Remove (obj);
				obj.SetActive (false);
				obj.GetComponent<Rigidbody> ().velocity = Vector3.zero;
				obj.GetComponent<Rigidbody> ().isKinematic = true;
				obj.transform.position = transform.position;
				Freelist.Add (obj);
		}
}
