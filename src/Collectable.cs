/*
 * A collectable flower. When activated it grows and floats an orb toward the player, and when
 * touched it wilts. Activate stores the target and, for a seed, queues the grow, bloom and float
 * animations and spawns an orb coloured by colour; Bloom sets the orb's tint. While the float
 * animation plays, FixedUpdate builds a hinged rigidbody chain once and pulls its end toward the
 * target. Touching it plays a pickup sound, credits the player's Collector, records a respawn
 * point and removes the trigger collider.
 */
using UnityEngine;
using System.Collections;

public class Collectable : RemoteTriggered
{
	private enum FlowerState
	{
		Seed
		,Plant
		,Husk
	}
	
	[SerializeField]
	private Colour colour;
	
	[SerializeField]
	private FlowerState state;
	
	private Transform target;
	
	[SerializeField]
	private Transform plantBulb;
	
	[SerializeField]
	private GameObject orb;
	private OrbManager orbInstance;
	
	public float pullStrength;

	public SoundList sounds;

	public Transform[] transformChain;

	[SerializeField]
	private Animation body;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			StartHusking();
			other.GetComponent<Collector>().Collect(colour);
			other.GetComponent<CharacterMover>().SetLastFlower(other.transform.position);
			Destroy(collider2D);
		}
	}
	
	public void SetColour(Colour newColour)
	{
		colour = newColour;
	}
	
	void Start()
	{
		// Playing, sampling and stopping poses the flower at the grow clip's first frame without
		// running it.
		animation.Play("grow");
		animation.Sample();
		animation.Stop();
	}
	
	void FixedUpdate()
	{

		if(animation.IsPlaying("orbfloat"))
		{
			// A root link without a rigidbody means the chain has not been built yet, so
			// construction runs only once.
			if(transformChain[0].rigidbody2D == null)
			{
				for(int i = 0; i < transformChain.Length - 1; i++)
				{
					if(transformChain[i].rigidbody2D == null)
					{

						// The root stays kinematic. Each later link gets reversed gravity and a
						// hinge to the link before it, limited to ±20 degrees, so the chain rises
						// from the root.
						transformChain[i].gameObject.AddComponent<Rigidbody2D>();
						transformChain[i].rigidbody2D.isKinematic = true;


					}


					transformChain[i+1].gameObject.AddComponent<Rigidbody2D>();
					transformChain[i+1].rigidbody2D.gravityScale = -1;
							transformChain[i+1].rigidbody2D.angularDrag = 5;
					HingeJoint2D joint = transformChain[i+1].gameObject.AddComponent<HingeJoint2D>();
					joint.connectedBody = transformChain[i].rigidbody2D;
					joint.connectedAnchor = transformChain[i+1].localPosition;
					joint.useLimits = true;
					JointAngleLimits2D limits = joint.limits;
					limits.max = 20;
					limits.min = -20;
					joint.limits = limits;
				}
			}
			 
			Transform end = transformChain[transformChain.Length-1];
			// The pull has magnitude 40 divided by the distance, so it grows as the end nears the
			// target: 10 units gives 4, and 2 units gives 20.
			end.rigidbody2D.AddForce((end.position - target.position).normalized
				    * (1 / Vector2.Distance(end.position,target.position))
				    * -40);
	
		}
	}

	void StartHusking()
	{
		// The Husk check makes every call after the first do nothing.
		if(state != FlowerState.Husk)
		{
			switch(colour)
			{
				case Colour.A:
				if(sounds.aPickups.Count>0)
					AudioSource.PlayClipAtPoint(sounds.aPickups[Random.Range(0,sounds.aPickups.Count)],orbInstance.transform.position);
					break;
					
			case Colour.B:
				if(sounds.bPickups.Count>0)
					AudioSource.PlayClipAtPoint(sounds.bPickups[Random.Range(0,sounds.bPickups.Count)],orbInstance.transform.position);
					break;
		

			case Colour.C:
				if(sounds.cPickups.Count>0)
					AudioSource.PlayClipAtPoint(sounds.cPickups[Random.Range(0,sounds.cPickups.Count)],orbInstance.transform.position);
					break;

		
			}

			orbInstance.Collected();

			// A lerp factor of 1 yields plain white, so the orb flashes white before Husk dims it.
			orbInstance.targetColour = Color.Lerp(orbInstance.targetColour,Color.white,1f);
			orbInstance.targetBack = Color.Lerp(orbInstance.targetBack,Color.white,1f);

			orbInstance.interpSpeed = 8;

			state = FlowerState.Husk;

			body.Play("wilt");


			
			
			StartCoroutine(Husk());
		}
	}
	
	IEnumerator Husk()
	{
		// After 0.2 seconds the orb eases at half the speed toward a colour 80% of the way from
		// its core colour to transparent.
		yield return new WaitForSeconds(.2f);
		orbInstance.interpSpeed = 4; 

		orbInstance.targetColour = Color.Lerp(orbInstance.coreColour,Color.clear,.8f);
		orbInstance.targetBack = Color.Lerp(orbInstance.coreColour,Color.clear,.8f);


	}
	
	public void Spawn()
	{
		orbInstance = ((GameObject)Instantiate(orb,plantBulb.position,plantBulb.rotation)).GetComponentInChildren<OrbManager>();

		// Parenting makes the orb move with the bulb.
		orbInstance.transform.parent = plantBulb;
		switch(colour)
		{
		case Colour.A:
			orbInstance.targetBack = Color.blue;
			orbInstance.coreColour = Color.blue;
			break;
			
		case Colour.B:
			orbInstance.targetBack = Color.red;
			orbInstance.coreColour = Color.red;
			break;
			
		case Colour.C:
			orbInstance.targetBack = Color.green;
			orbInstance.coreColour = Color.green;
			break;
		}
	}
	
	public void Bloom()
	{
		switch(colour)
		{
		case Colour.A:
			orbInstance.targetColour = Color.blue;
			break;
			
		case Colour.B:
			orbInstance.targetColour = Color.red;
			break;
			
		case Colour.C:
			orbInstance.targetColour = Color.green;
			break;
		}
		
		
	}
	
	void StartPlanting()
	{
		// A husked flower cannot be replanted, and a planted one is not restarted.
		if(state != FlowerState.Plant && state != FlowerState.Husk)
		{
			body.Play("grow");
			body.PlayQueued("bloom_m");
			body.PlayQueued("orbfloat");
			state = FlowerState.Plant;
			Spawn();
			
		}
	}

	
	public override void Activate (Transform playerTarget)
	{
		target = playerTarget;
		StartPlanting();
	}
	
}
