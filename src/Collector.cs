using UnityEngine;

public class Collector : MonoBehaviour
{
	private float colourThreshold = .2f;
	private float smoothingRate = 1;

	private float a, b, c;
	private float tempA, tempB, tempC;
	private float ta,tb,tc,total;
	
	public float GetTotal()
	{
		return total;
	}
	
	public float GetA()
	{
		return (tempA);
	}
	public float GetB()
	{
		return (tempB);
	}
	public float GetC()
	{
		return (tempC);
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
		return ta / 3;
	}
	
	public float GetAggregateB()
	{
		return tb / 3;
	}
	
	public float GetAggregateC()
	{
		return tc / 3;
	}
	
	void FixedUpdate()
	{
		tempA = Mathf.Lerp(tempA,a,Time.fixedDeltaTime * smoothingRate);
		tempB = Mathf.Lerp(tempB,b,Time.fixedDeltaTime * smoothingRate);
		tempC = Mathf.Lerp(tempC,c,Time.fixedDeltaTime * smoothingRate);
	}

	void Start()
	{
		ta = PlayerPrefs.GetFloat("a");
		tb = PlayerPrefs.GetFloat("b");
		tc = PlayerPrefs.GetFloat("c");
	}

	public void SendData()
	{
		PlayerPrefs.SetFloat("a",ta);
		PlayerPrefs.SetFloat("b",tb);
		PlayerPrefs.SetFloat("c",tc);
	}
	
	public void Collect(Colour fruitColour)
	{
		Debug.Log("Collecting!");
		if(total > 1 - colourThreshold)
		{
			float totalCore = total / (1 - colourThreshold);
			
			a /= totalCore;
			b /= totalCore;
			c /= totalCore;
		}
		
		if(fruitColour == Colour.A)
		{
			a += colourThreshold;
			ta += colourThreshold;
			Debug.Log("A");
		}
		
		if(fruitColour == Colour.B)
		{
			b += colourThreshold;
			tb += colourThreshold;
			Debug.Log("B");
		}
		
		if(fruitColour == Colour.C)
		{
			c += colourThreshold;
			tc += colourThreshold;
			
		
			Debug.Log("C!");
		}
		total = a + b + c;
	}
}
