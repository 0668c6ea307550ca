/*
 * Asset that only holds lists of audio clips for other code to read; it has no behaviour of its
 * own, and every list starts empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundList : ScriptableObject
{

    public List<AudioClip> chordClips = new List<AudioClip>();
    public List<AudioClip> allChordClips = new List<AudioClip>();
    public List<AudioClip> a = new List<AudioClip>();
    public List<AudioClip> b = new List<AudioClip>();
    public List<AudioClip> c = new List<AudioClip>();
    public List<AudioClip> n = new List<AudioClip>();
    public List<AudioClip> aPickups = new List<AudioClip>();
    public List<AudioClip> bPickups = new List<AudioClip>();
    public List<AudioClip> cPickups = new List<AudioClip>();
}
