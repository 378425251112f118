/*
 * Holds two inspector values, a float defaulting to 0.15 and an int.
 */
using UnityEngine;

[System.Serializable]
public class GlobalTime : MonoBehaviour {
	
	[Header("Brzina pucanja oruzja ")]
	public float delayedTimeMain = 0.15f;
	public int Count;

	public virtual void CheckOptions (){

	}
}
