/*
 * Each frame in which the AudioSource is not playing, picks a random clip from music and plays it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour 
{
	private AudioSource myAudio;
	public List<AudioClip> music = new List<AudioClip>();
	
	void Start () 
	{
		myAudio = GetComponent<AudioSource>();
	}
	
	
	void Update () 
	{
		if( !myAudio.isPlaying )
		{
			// The integer Range excludes music.Count, so the index stays in range.
			myAudio.clip = music[ UnityEngine.Random.Range( 0, music.Count ) ];
			myAudio.Play();
		}
	
	}
}
