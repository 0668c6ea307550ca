/*
 * Plays a randomly chosen chord, then after three seconds plays random notes without end from the
 * list that matches the chord's index. Only indexes 0 to 2 select a note list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuMusic : MonoBehaviour {

	[SerializeField]
	private AudioSource chord;
	[SerializeField]
	private AudioSource notes;

	[SerializeField]
	List<AudioClip>chordClips = new List<AudioClip>();
	
	[SerializeField]
	List<AudioClip>a = new List<AudioClip>();
	[SerializeField]
	List<AudioClip>b = new List<AudioClip>();
	[SerializeField]
	List<AudioClip>c = new List<AudioClip>();
	
	List<AudioClip> playList = new List<AudioClip>();

	private int index;

	void Start()
	{
		index = Random.Range(0,chordClips.Count);

		chord.clip = chordClips[index];

		chord.Play();

		if(index == 0)
		{
			// Assigns the serialized list itself, not a copy.
			playList = a;
		}
		else if( index == 1)
		{
			playList = b;
		}
		else if( index == 2)
		{
			playList = c;
		}

		StartCoroutine(PlayPlayList());
	}

	IEnumerator PlayPlayList()
	{
		yield return new WaitForSeconds(3);

		while(true)
		{

			notes.PlayOneShot(playList[Random.Range(0,playList.Count)]);
			// Integer Range excludes 3, so each gap is 1 or 2 seconds.
			yield return new WaitForSeconds(Random.Range(1,3));
		}
	}

	void Update()
	{

	}
}
