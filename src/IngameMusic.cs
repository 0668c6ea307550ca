/*
 * Mixes three looping tracks by the player's smoothed colour levels. A fourth ambient track gets
 * louder as the strongest level falls. All four start silent at the same time.
 */
using UnityEngine;

public class IngameMusic : MonoBehaviour
{
	public AudioSource aMus;
	public AudioSource bMus;
	public AudioSource cMus;
	public AudioSource emptiness;
	private Collector player;

	public float volumeScale = .3f;
	
	void Start()
	{
		player = GameObject.FindWithTag("Player").GetComponent<Collector>();

		aMus.volume = 0;
		bMus.volume = 0;
		cMus.volume = 0;
		emptiness.volume = 0;

		aMus.Play();
		bMus.Play();
		cMus.Play();

		emptiness.Play();
	}

	void Update()
	{
		// Overall volume ramps from 0 to volumeScale over the first 15 seconds after the level
		// loads.
		float scale = volumeScale * Mathf.InverseLerp(0,15,Time.timeSinceLevelLoad);
		aMus.volume = player.GetA() * scale;
		bMus.volume = player.GetB() * scale;
		cMus.volume = player.GetC() * scale;

		float max = Mathf.Max(player.GetB(),player.GetA(),player.GetC());
		// For example, a strongest level of 0.4 plays the ambient track at 0.6 of the scale.
		emptiness.volume = (1-max) * scale;
	}
}
