/*
 * Flies a helicopter sprite from StartPoint1 to Endpoint1 and back in a coroutine that
 * StartHelicopter launches. On the way in the audio fades up with the collider enabled; after
 * Delay seconds the collider is disabled and the sprite is mirrored, then it flies back while the
 * audio fades out. The other public methods halt that run or swap the sprite for a bomb object.
 */
using UnityEngine;
using System.Collections;

public class HelicopterAnimation : MonoBehaviour {

	 public static HelicopterAnimation Instance;
	 public FramesAnimation1 Helicopter;

	 public Transform StartPoint1;
	 public Transform StartPoint2;

	 public Transform Endpoint1;
	 public Transform Endpoint2;

	 public float Duration;
	 public float Delay;

     public AudioSource aus;
	 public BoxCollider Col;
	 public GameObject HeliBombPart;

	// Use this for initialization
	void Start () {
		Instance = this;
	}


	// Update is called once per frame
	void Update () {

	}

    IEnumerator HelicopterMovment()
    {
           Col.enabled = true;
		   float i = 0.0f;
           // Speed is the share of the path covered per second: with Duration 4, i grows by 0.25 a
           // second and each leg lasts about 4 s. i can pass 1 on the last frame, and Lerp clamps
           // it.
           float Speed = 1.0f/Duration;
           while(i<1.0f)
           {
			    i+=Time.deltaTime * Speed;
			    Helicopter.transform.position = Vector3.Lerp(StartPoint1.transform.position,Endpoint1.transform.position,i);
			    aus.volume = i;
			    yield return null;
           }

		   yield return new WaitForSeconds(Delay);
		   Col.enabled = false;
		   Helicopter.transform.localScale = new Vector3(-Helicopter.transform.localScale.x,Helicopter.transform.localScale.y,Helicopter.transform.localScale.z);
		   	i = 0.0f;
		   while(i<1.0f)
           {
			    i+=Time.deltaTime * Speed;
			    Helicopter.transform.position = Vector3.Lerp(Endpoint1.transform.position,StartPoint1.transform.position,i);
			     aus.volume = 1.0f-i;
			    yield return null;
           }

		   Helicopter.transform.localScale = new Vector3(Mathf.Abs(Helicopter.transform.localScale.x),Helicopter.transform.localScale.y,Helicopter.transform.localScale.z);

    }

	 public void StartHelicopter(float duration,float delay)
	 {
	 	 Duration = duration;
	 	 Delay     = delay;

	 	Helicopter.StartAnimation();
        aus.Play();
	 	// It is started by name because StopCoroutine with a string only stops a coroutine started
	 	// with that same string.
	 	StartCoroutine("HelicopterMovment");
	 }

	 public void StopHelicopterAnimation()
	 {
	   StopCoroutine("HelicopterMovment");
	   aus.Stop();
	 }

	 public void HelicopterBombAnimation()
	 {
          Helicopter.StopAnimation();
          Helicopter.GetComponent<Renderer>().enabled = false;
          HeliBombPart.SetActive(true);
	 }
}
