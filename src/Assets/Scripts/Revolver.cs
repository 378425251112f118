/*
 * Plain serializable data, not a component. Other scripts read isRevolver through the revolver
 * field of Prebacaj.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Revolver  {

	public bool isRevolver;

	public bool withHammer;

	public int posCountInt;

	public Animator animBure;

	public GameObject[] revolverBullets;

	public Text buttonText;

	[HideInInspector]
	public bool disableReload;


}
