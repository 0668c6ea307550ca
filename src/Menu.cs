/*
 * Main menu drawn with immediate-mode GUI. Its background is tinted by the saved aggregates in the
 * same B, C, A to red, green, blue order used in play. New clears the saved totals and loads scene
 * 1. Continue appears only when a level index above 0 is saved. Credits switches to a list of
 * names with a Back button.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	private int currentLevel;

	private bool credits;

	public Renderer bg;


	[SerializeField]
	private GUISkin skin;

	void Start()
	{
		// A missing key reads as 0, which hides Continue.
		currentLevel = PlayerPrefs.GetInt("CurrentLevel");

		// Dividing by 3 matches Collector's aggregate getters.
		bg.material.SetColor("_Color",new Color(
			PlayerPrefs.GetFloat("b")/3f,
			PlayerPrefs.GetFloat("c")/3f,
			PlayerPrefs.GetFloat("a")/3f,1));
	}

	void Update()
	{

	}

	void OnGUI()
	{
		GUI.skin = skin;

		if(credits)
		{
			int yOffset = 0;
			int height = 50;

			// Rows stack downward from the screen centre in 50-pixel steps, shifted 100 pixels
			// left.
			int xOffset = -100;


			GUI.Label(new Rect(Screen.width / 2 + xOffset,
			                   Screen.height / 2 + yOffset,
			                   300,
			                   height), 
			          "Alex Morgan");
			yOffset += height;

			GUI.Label(new Rect(Screen.width / 2 + xOffset,
			                   Screen.height / 2 + yOffset,
			                   300,
			                   height), 
			          "Jordan Reyes");
			yOffset += height;

			GUI.Label(new Rect(Screen.width / 2 + xOffset,
			                   Screen.height / 2 + yOffset,
			                   300,
			                   height), 
			          "Sam Porter");
			yOffset += height;

			if(GUI.Button(new Rect(Screen.width / 2 + xOffset,
			                       Screen.height / 2 + yOffset,
			                   300,
			                   height)
			              , "Back"))
			{
				credits = false;
			}
		}
		else
		{
			int yOffset = 0;
			int height = 50;
			
			int xOffset = -100;
			
	
			if(GUI.Button(new Rect(Screen.width / 2 + xOffset,
			                   Screen.height / 2 + yOffset,
			                   200,
			                   height)
			              , "New"))
			{
				PlayerPrefs.SetFloat("a",0);
				PlayerPrefs.SetFloat("b",0);
				PlayerPrefs.SetFloat("c",0);
				
				Application.LoadLevel(1);
			}
			
			yOffset += height;
			
			if(currentLevel > 0)
			{
				
				if(GUI.Button(new Rect(Screen.width / 2 + xOffset,
				                       Screen.height / 2 + yOffset,
				                       200,
				                       height)
				              , "Continue"))
				{
					Application.LoadLevel(currentLevel);
				}
			}
			
			// The row advances even when Continue is hidden, so Credits keeps its place.
			yOffset += height;
			
			if(GUI.Button(new Rect(Screen.width / 2 + xOffset,
			                       Screen.height / 2 + yOffset,
			                       200,
			                       height)
			              , "Credits"))
			{
				credits = true;
			}
		}
	}

}
