/*
 * Pushes fill, rim and overlay values into the sprite's material each frame. On a player impact it
 * plays one clip from each of four lists: three at volumes from the fill's blue, red and green
 * channels, and one scaled by how far the strongest channel is below 1.
 */
using UnityEngine;

public class PlatformColourEngine : MonoBehaviour
{
	public Color rimColour;
	public Color fillColour;

	public float overlayLevel;

	public SpriteRenderer sprite;

	public SoundList sounds;

	private float lastImpact;

	void Start()
	{
		if(sprite == null)
		{
			sprite = GetComponentInChildren<SpriteRenderer>();
		}
	
	}
	
	void LateUpdate()
	{
		sprite.material.SetColor("_Color",fillColour);
		sprite.material.SetColor("_Rim",rimColour);
		sprite.material.SetFloat("_OverlayAmount",overlayLevel);
	

	}

	void OnCollisionEnter2D(Collision2D col)
	{
		// Impacts within 0.3 seconds of the last played sound are ignored.
		if(Time.time - lastImpact < .3f || col.gameObject.tag != "Player")
		{
			return;
		}

		float max= Mathf.Max(fillColour.r,fillColour.g,fillColour.b);

		// Blue, red and green pair with lists a, b and c, matching the channels that totals A, B
		// and C drive.
		AudioSource.PlayClipAtPoint(sounds.a[Random.Range(0,sounds.a.Count)],col.contacts[0].point,fillColour.b);
		AudioSource.PlayClipAtPoint(sounds.b[Random.Range(0,sounds.b.Count)],col.contacts[0].point,fillColour.r);
		AudioSource.PlayClipAtPoint(sounds.c[Random.Range(0,sounds.c.Count)],col.contacts[0].point,fillColour.g);

		AudioSource.PlayClipAtPoint(sounds.n[Random.Range(0,sounds.n.Count)],col.contacts[0].point,1-max);

		lastImpact = Time.time;
	}
}
