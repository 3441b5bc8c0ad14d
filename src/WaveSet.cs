/*
 * Holds the wave lists that GameController steps through by index during a run.
 */
using UnityEngine;

public class WaveSet : MonoBehaviour 
{
	public WaveList[] thisWaveSet;
}
