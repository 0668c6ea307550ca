/*
 * Tracks the player's colour mix. Collect adds a fixed 0.2 step to one of a, b and c, rescaling
 * first so the level total stays near 1, and adds the same step to aggregate totals that are
 * loaded from and saved to PlayerPrefs. FixedUpdate eases smoothed copies toward the current
 * values. The aggregate getters divide by three.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
	private float colourThreshold = .2f;
	private float smoothingRate = 1;

	private float a, b, c;
	private float smoothedA, smoothedB, smoothedC;
	private float aggregateA,aggregateB,aggregateC,total;
	
	public float GetTotal()
	{
		return total;
	}
	
	public float GetA()
	{
		return (smoothedA);
	}
	public float GetB()
	{
		return (smoothedB);
	}
	public float GetC()
	{
		return (smoothedC);
	}
	
	public float GetPercentA()
	{
		if(total == 0)
		{
			return 0;
		}
		
		return (a/total);
	}
	
	public float GetPercentB()
	{
		if(total == 0)
		{
			return 0;
		}
		
		return (b/total);
	}
	
	public float GetPercentC()
	{
		if(total == 0)
		{
			return 0;
		}
		
		return (c/total);
	}
	
	public float GetAggregateA()
	{
		return aggregateA / 3;
	}
	
	public float GetAggregateB()
	{
		return aggregateB / 3;
	}
	
	public float GetAggregateC()
	{
		return aggregateC / 3;
	}
	
	void FixedUpdate()
	{
		smoothedA = Mathf.Lerp(smoothedA,a,Time.fixedDeltaTime * smoothingRate);
		smoothedB = Mathf.Lerp(smoothedB,b,Time.fixedDeltaTime * smoothingRate);
		smoothedC = Mathf.Lerp(smoothedC,c,Time.fixedDeltaTime * smoothingRate);
	}

	void Start()
	{
		// Keys that were never saved read as 0.
		aggregateA = PlayerPrefs.GetFloat("a");
		aggregateB = PlayerPrefs.GetFloat("b");
		aggregateC = PlayerPrefs.GetFloat("c");
	}

	/// <summary>
	/// Aggregates persist only when this is called.
	/// </summary>
	public void SendData()
	{
		PlayerPrefs.SetFloat("a",aggregateA);
		PlayerPrefs.SetFloat("b",aggregateB);
		PlayerPrefs.SetFloat("c",aggregateC);
	}
	
	public void Collect(Colour fruitColour)
	{
		Debug.Log("Collecting!");
		if(total > 1 - colourThreshold)
		{
			// Once the total passes 0.8, the shares are scaled to sum to 0.8 before the new 0.2 is
			// added. For example, a=0.6 and b=0.4 (total 1.0) become 0.48 and 0.32, and collecting
			// A brings the total back to 1.0.
			float totalCore = total / (1 - colourThreshold);
			
			a /= totalCore;
			b /= totalCore;
			c /= totalCore;
		}
		
		if(fruitColour == Colour.A)
		{
			a += colourThreshold;
			aggregateA += colourThreshold;
			Debug.Log("A");
		}
		
		if(fruitColour == Colour.B)
		{
			b += colourThreshold;
			aggregateB += colourThreshold;
			Debug.Log("B");
		}
		
		if(fruitColour == Colour.C)
		{
			c += colourThreshold;
			aggregateC += colourThreshold;
			
		
			Debug.Log("C!");
		}
		total = a + b + c;
	}
}
