/*
 * Makes an object drift gently by adding a small sine and cosine step to its local position every
 * frame. Start picks random amplitudes and overwrites the inspector values. Each step is
 * (sin(t)*(a+b), cos(t)*(c+d))/500, so with a+b = 1 the x step peaks at 0.002 units.
 */
using UnityEngine;

public class CloudLevitateScr : MonoBehaviour {
	public float time;
	public Vector2 factor1;
	public Vector2 factor2;
	public int divForse;

	// Use this for initialization
	void Start () {
		factor1 = new Vector2(Random.Range(0.0f,0.8f), Random.Range(0.1f,0.5f));
		factor2 = new Vector2(Random.Range(0.1f,0.5f), Random.Range(0.0f,0.9f));
		divForse = 500;
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;


		float x = Mathf.Sin(time)* factor1.x +Mathf.Sin(time)* factor1.y;
		float y = Mathf.Cos(time)* factor2.x +Mathf.Cos(time)* factor2.y;
		gameObject.transform.localPosition= new Vector3(gameObject.transform.localPosition.x+x/divForse, gameObject.transform.localPosition.y+y/divForse,gameObject.transform.localPosition.z);



	}
}
