/*
 * Maps a colour level to staged weights. Below visible the result is zero; x rises to 1 by solid,
 * y rises to 1 by active, and z rises to 1 by full. Walkable starts at solid.
 */
using UnityEngine;

[System.Serializable]
public class ColourThreholds
{
	public float visible = 2;
	public float solid = 2;
	public float active = 2;
	public float full = 2;

	public Vector3 GetConvertedColours(float actualColour)
	{
		// With visible 1, solid 2, active 3 and full 4, a level of 2.5 gives (1, 0.5, 0).
		if(actualColour < visible)
		{
			return Vector3.zero;
		}

		float aWeight, bWeight;
		if(actualColour < solid)
		{
			aWeight = Mathf.InverseLerp(visible,solid,actualColour);
			bWeight = 0;

			return new Vector3(aWeight,bWeight,0);
		}

		if(actualColour < active)
		{
			aWeight = 1;
			bWeight = Mathf.InverseLerp(solid,active,actualColour);

			return new Vector3(aWeight,bWeight,0);
		}


		return new Vector3(1,1,Mathf.InverseLerp(active,full,actualColour));
	}

	public bool Walkable(float actualColour)
	{
		return actualColour >= solid;
	}

	public float ActiveLevel(float actualColour)
	{
		return Mathf.InverseLerp(active,full,actualColour);
	}
}
