/*
 * Each frame, sets the fill of the PlatformColourEngine on this object to the player's aggregate
 * colour, with a rim of white minus a tenth of the fill at full opacity.
 */
using UnityEngine;



[RequireComponent (typeof (PlatformColourEngine))]
public class InertPlatform : MonoBehaviour 
{


	private Collector player;
	private PlatformColourEngine colour;

	
	void Start()
	{
		player = GameObject.FindWithTag("Player").GetComponent<Collector>();
		colour = GetComponent<PlatformColourEngine>();
	}
	
	void LateUpdate()
	{
	
			colour.fillColour = new Color (
				player.GetAggregateB()
				,player.GetAggregateC()
				,player.GetAggregateA()
				);
			colour.rimColour = Color.white - colour.fillColour * .1f;
			// The fill's alpha is 1, so the subtraction leaves 0.9 and it is reset to 1.
			colour.rimColour.a = 1;



	}

}
