/*
 * Animates a kabak: an optional up-and-down ping-pong bob, a constant ±50° yaw swing around its
 * spawn rotation, and endless blinking by swapping the main texture.
 */
using UnityEngine;
using System.Collections;

public class D3TripKabak : MonoBehaviour
{
    public bool isMoving = true;
    private float speed;
    private float distance;
    public Texture eyeClosed;
    public Texture eyeOpen;

	void Start ()
    {
        // Speed is 3.0–5.9 s per bob leg and distance is 3.0–7.9 units. The yaw swing takes a
        // third of speed.
        speed = Random.Range(30, 60) / 10f;
        distance = Random.Range(30, 80) / 10f;

        if (isMoving)
        {
            TweenPosition tp;
            tp = TweenPosition.Begin(gameObject, speed,
                      transform.localPosition + Vector3.up * distance);
            tp.method = UITweener.Method.EaseInOut;
            tp.style = UITweener.Style.PingPong;
		}
         
        //start
        Vector3 start = transform.rotation.eulerAngles;
        Vector3 end = start;
        float amount = 50;
        float amount2 = 0;
        start += Vector3.up * amount;
        end += Vector3.down * amount;
        start += Vector3.forward * amount2;
        end += Vector3.back * amount2;
        transform.rotation = Quaternion.Euler(start);
        TweenRotation tr;
        tr = TweenRotation.Begin(gameObject, speed / 3f, Quaternion.Euler(end));
        tr.method = UITweener.Method.EaseInOut;
        tr.style = UITweener.Style.PingPong;

        StartCoroutine(Blink());
	}

	/// <summary>
	/// Eyes stay closed for 0.1 s, then open for 0.5–2.4 s, before the coroutine starts itself
	/// again.
	/// </summary>
	IEnumerator Blink () 
	{
        renderer.material.mainTexture = eyeClosed;
        yield return new WaitForSeconds(.1f);

        renderer.material.mainTexture = eyeOpen;
        yield return new WaitForSeconds(.1f*Random.Range(5,25));
		StartCoroutine(Blink());
	}
	// Update is called once per frame
	void Update () 
    {

	}
}
