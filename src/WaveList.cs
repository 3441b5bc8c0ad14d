/*
 * Serializable wrapper letting Unity's Inspector show, edit and save a GameObject array.
 */
using UnityEngine;

[System.Serializable]
public class WaveList
{
	public GameObject[] waves;
}
