/*
 * Eases the glow tint toward targetColour each frame and applies targetBack to the back glow
 * directly. Collected hides the orb mesh while both glows keep rendering.
 */
using UnityEngine;

public class OrbManager : MonoBehaviour
{
	public Color targetColour;
	public Color targetBack;

	public Color coreColour;

	public MeshRenderer glow;
	public MeshRenderer orb;
	public MeshRenderer backGlow;

	private Color curColour = Color.black;
	private Color curBack = Color.black;
	public float interpSpeed = 1;

	void Update()
	{
		// Each frame closes deltaTime times interpSpeed of the remaining gap; speed 8 at 60 fps
		// covers about 13% per frame.
		curColour = Color.Lerp(curColour,targetColour,Time.deltaTime * interpSpeed);
		curBack = Color.Lerp(curBack,targetColour,Time.deltaTime * interpSpeed);

		glow.material.SetColor("_TintColor",curColour);
		backGlow.material.SetColor("_Color",targetBack);

	}

	public void Collected()
	{

		orb.enabled = false;
		
	}
}
