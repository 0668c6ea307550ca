/*
 * Tints a renderer's material each frame from the player's aggregate colour totals, with B, C and
 * A feeding red, green and blue. It can also fade alpha in as the player moves along x.
 */
using UnityEngine;

public class BackgroundDriver : MonoBehaviour
{
	
	public Renderer render;
	
	
	public bool doStartFade;
	public float startX;
	public float endX;
	
	private Collector player;
	
	
	void Start()
	{
		player = GameObject.FindWithTag("Player").GetComponent<Collector>();
	}
	
	void LateUpdate ()
	{
		
		// With fading on, alpha goes from 0 to 1 as the player's x moves from startX to endX, and
		// is clamped at both ends.
		float alpha = (doStartFade)?(Mathf.InverseLerp(startX,endX,player.transform.position.x)):(1f);
		
		render.material.SetColor("_Color",new Color(
			player.GetAggregateB()
			,player.GetAggregateC()
			,player.GetAggregateA()
			,alpha
			));
	
		
	}
	
}
