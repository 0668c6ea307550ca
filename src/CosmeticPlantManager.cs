/*
 * A decorative plant that picks a random animation set and a growth threshold between 0.1 and 0.5
 * at start. It shudders when the player enters with a collected total below the threshold, and
 * grows once when a Detector activates it with a total above it. Each frame its material takes the
 * player's aggregate colour, with a rim of white minus a tenth of that colour.
 */
using UnityEngine;

[System.Serializable]
public class AnimationsSet
{
	public AnimationClip idle;
	public AnimationClip shudder;
	public AnimationClip grow;
}


public class CosmeticPlantManager : RemoteTriggered
{
	public AnimationsSet[] animSets;
	

	private float growthThreshold;

	private Collector player;

	private int chosenSet;

	private AnimationsSet anims {get{return animSets[chosenSet];}}

	private bool shaken;
	private bool stirred;


	private Material myMat;

	void Start()
	{
		player = GameObject.FindWithTag("Player").GetComponent<Collector>();
		myMat = GetComponentInChildren<Renderer>().material;
		growthThreshold = Random.Range(.1f,.5f);
		// Integer Range excludes the upper bound, so the index is always inside animSets.
		chosenSet = Random.Range(0,animSets.Length);
		// Plays, samples and stops to pose the mesh at the idle clip's first frame.
		animation.Play(anims.idle.name);
		animation.Sample();
		animation.Stop();
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.tag == "Player")
		{
			Collector playerCol =  coll.gameObject.GetComponent <Collector>();
			if( playerCol.GetTotal() < growthThreshold &&!shaken)

			{
				animation.Play(anims.shudder.name);
			}
			// Any player entry sets shaken, so only the first entry can shudder.
			shaken = true;
		}
	}

	public override void Activate (Transform playerTarget)
	{
		Collector playerCol =  playerTarget.gameObject.GetComponent <Collector>();
		if(playerCol.GetTotal() > growthThreshold && !stirred)
		{
			animation.Play(anims.grow.name);
			stirred = true;
		}
	}

	void LateUpdate()
	{

		Color col = new Color(player.GetAggregateB(),player.GetAggregateC(),player.GetAggregateA());
		myMat.SetColor("_Color",col);
		Color rimcol;
		rimcol = Color.white - col * .1f;
		// The subtraction leaves alpha at 0.9, so it is reset to 1.
		rimcol.a = 1;
		myMat.SetColor("_Rim",rimcol);
	}
}
