/*
 * A level exit that pulses while idle. When the player enters, it saves the player's totals, hides
 * the player's renderer and starts a transition. The coroutine keeps this object through the scene
 * load, grows the renderer along expandRate for one second, loads the next level, moves to the
 * camera's parent and fades from white to clear, then destroys itself. Start records the current
 * scene index for the menu's Continue button.
 */
using UnityEngine;
using System.Collections;

public class LoadLevel : MonoBehaviour {

	[SerializeField]
	private int nextLevelNumber = 2;

	private bool transitioning;

	private Renderer render;

	public AnimationCurve expandRate;
	void Start()
	{
		PlayerPrefs.SetInt("CurrentLevel",Application.loadedLevel);
		render = GetComponentInChildren<Renderer>();
	}

	void Update()
	{
		// During the transition the coroutine sets the tint, so the pulse stops.
		if(transitioning)
			return;

		// Brightness swings between 0.3 and 0.7.
		float brightness = 0.5f + Mathf.Sin(Time.time) * .2f; 

		render.material.SetColor("_TintColor", new Color(brightness,brightness,brightness,1 ));

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player")
		{

			other.GetComponent<Collector>().SendData();
			other.transform.parent.gameObject.GetComponentInChildren<Renderer>().enabled = false;
			StartCoroutine(LoadNextLevel());

		}

	}

	IEnumerator LoadNextLevel()
	{
		DontDestroyOnLoad(gameObject);

		transitioning = true;

		float expandTime = 1f;

		float curTime = 0;

		render.material.SetColor("_TintColor",Color.white);
		Vector3 origScale = render.transform.localScale;
		while(curTime < expandTime)
		{
			render.transform.localScale = origScale * expandRate.Evaluate(curTime);
		
			curTime += Time.deltaTime;

			yield return null;
		}
		yield return null;

		// Scaling by 50 fills the view while the next scene loads underneath.
		render.transform.localScale = origScale * 50;
		Application.LoadLevel(nextLevelNumber);

		render.transform.position = Camera.main.transform.parent.position;

		curTime = 0;
		while(curTime < expandTime)
		{
			render.material.SetColor("_TintColor",Color.Lerp(Color.white,Color.clear,curTime/expandTime));
			
			curTime += Time.deltaTime;
			
			yield return null;
		}


		Destroy(gameObject);

	}
}
