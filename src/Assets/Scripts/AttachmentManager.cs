/*
 * Slides up to six attachment objects between their scene-authored local positions and
 * inspector-set end positions, and turns two iron objects 90 degrees about Z, saving each change
 * to PlayerPrefs. Each toggle method flips its isOn flag, writes a code under the ImePuske key (or
 * under special for item 5) and starts a half-second MoveObject or RotateObject coroutine. Start
 * records the rest positions every move relies on, then replays one toggle for a saved "on" code.
 * All toggles share one key, so only the most recently written code is restored on the next load.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AttachmentManager : MonoBehaviour {

	Prebacaj prebacaj;
	
	/// <summary>
	/// PlayerPrefs key shared by every toggle except item 5. It holds the code of the last toggle,
	/// e.g. 1 after ObjectOne switches on and 2 after it switches off.
	/// </summary>
	public string ImePuske;

	/// <summary>
	/// Separate PlayerPrefs key used only for item 5. SpecalCase writes 357 when switching on and
	/// 77 when switching off.
	/// </summary>
	public string special;

	//Item 1
	public GameObject item1;
	/// <summary>
	/// Rest position, captured from the scene in Start. Every move of item 1 runs between this
	/// point and endPos1.
	/// </summary>
	Vector3 startPos1;
	public Vector3 endPos1;
	public bool isOn1;
	public bool smeta1;
	//Item 2
	public GameObject item2;
	Vector3 startPos2;
	public Vector3 endPos2;
	public bool isOn2;
	public bool smeta2;
	//Item 3
	public GameObject item3;
	Vector3 startPos3;
	public Vector3 endPos3;
	public bool isOn3;
	public bool smeta3;
	//Item 4
	public GameObject item4;
	Vector3 startPos4;
	public Vector3 endPos4;
	public bool isOn4;
	public bool smeta4;

	//Item 5
	public GameObject item5;
	Vector3 startPos5;
	public Vector3 endPos5;
	public bool isOn5;
	public bool smeta5;

	//ItemS //Suppressor
	public GameObject itemS;
	Vector3 startPosS;
	public Vector3 endPosS;
	public bool isOnS;
	public bool smetaS;

	//Iron
	public GameObject iron1;
	public GameObject iron2;
	public bool isOnR;
	/// <summary>
	/// Both iron objects turn between the identity rotation and 90 degrees about Z. Both values are
	/// set in Start.
	/// </summary>
	Quaternion rotateTo;
	Quaternion rotateFrom;

	public void Start(){

		// The null checks let unused slots stay empty. The toggle methods dereference their item
		// without a check, so call toggles only for assigned slots.
		if (item1 != null){
			startPos1 = item1.transform.localPosition;
		}
		if (item2 != null){
			startPos2 = item2.transform.localPosition;
		}
		if (item3 != null){
			startPos3 = item3.transform.localPosition;
		}
		if (item4 != null){
			startPos4 = item4.transform.localPosition;
		}
		if (item5 != null){
			startPos5 = item5.transform.localPosition;
		}
		if (itemS != null){
			startPosS = itemS.transform.localPosition;
		}

		// Requires an object tagged ok in the scene; without one this line throws.
		prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();

		rotateFrom = Quaternion.Euler(new Vector3(0, 0, 0));
		rotateTo = Quaternion.Euler(new Vector3(0, 0, 90));

		// A missing key reads as 0 and matches no case. Only the "on" codes are replayed. Each
		// case calls the same toggle the player uses, which, with isOn still false, moves the item
		// out and rewrites the same code.
		switch(PlayerPrefs.GetInt(ImePuske)){
			
		case 1:
			ObjectOne();
			break;
		case 3:
			ObjectTwo();
			break;
		case 5:
			ObjectThree();
			break;
		case 7:
			ObjectFour();
			break;
		case 11:
			ItemSilencer();
			break;
		case 13:
			IronRotate();
			break;
		}

		// This check runs separately from the switch, so item 5 can be restored alongside one
		// other attachment.
		if (PlayerPrefs.GetInt(special) == 357){
			SpecalCase();
		}

	}

	/// <summary>
	/// Toggle for item 1. Switching on writes 1 and moves from rest to end; switching off writes 2
	/// and moves back. Each move starts from the stored endpoint, not the current position, so a
	/// toggle during a running move restarts from that endpoint.
	/// </summary>
	public virtual void ObjectOne(){

		if(isOn1 == false){

			isOn1 = true;

			smeta1 = true;
			
			PlayerPrefs.SetInt(ImePuske , 1);
			
			StartCoroutine(MoveObject(item1.transform, startPos1, endPos1, 0.5f));

		} 

		else {
			
			isOn1 = false;
			
			PlayerPrefs.SetInt(ImePuske , 2);
			
			StartCoroutine(MoveObject(item1.transform, endPos1, startPos1, 0.5f));

			smeta1 = false;

		}
		
	}
	
	/// <summary>
	/// Same pattern for item 2 with codes 3 and 4. ObjectThree uses 5 and 6, and ObjectFour uses 7
	/// and 8.
	/// </summary>
	public virtual void ObjectTwo(){

		if(isOn2 == false){

			isOn2 = true;
			
			PlayerPrefs.SetInt(ImePuske , 3);
			
			StartCoroutine(MoveObject(item2.transform, startPos2, endPos2, 0.5f));

		} 

		else {

			isOn2 = false;
			
			PlayerPrefs.SetInt(ImePuske , 4);
			
			StartCoroutine(MoveObject(item2.transform, endPos2, startPos2, 0.5f));

		}
		
	}
	
	public virtual void ObjectThree(){

		if(isOn3 == false){

			isOn3 = true;

			PlayerPrefs.SetInt(ImePuske , 5);

			StartCoroutine(MoveObject(item3.transform, startPos3, endPos3, 0.5f));

		} 
		
		else {

			isOn3 = false;
			
			PlayerPrefs.SetInt(ImePuske , 6);
			
			StartCoroutine(MoveObject(item3.transform, endPos3, startPos3, 0.5f));

		}
		
	}
	
	public virtual void ObjectFour(){

		if(isOn4 == false){

			isOn4 = true;

			PlayerPrefs.SetInt(ImePuske , 7);

			StartCoroutine(MoveObject(item4.transform, startPos4, endPos4, 0.5f));

		}

		else {

			isOn4 = false;
			
			PlayerPrefs.SetInt(ImePuske , 8);
			
			StartCoroutine(MoveObject(item4.transform, endPos4, startPos4, 0.5f));

		}
		
	}
	
	/// <summary>
	/// Does nothing when item 1 is already off, so callers need not check its state first. It
	/// writes the same off code, 2, as ObjectOne.
	/// </summary>
	public virtual void DiableItem1(){
		if(isOn1){
			
			isOn1 = false;

			StartCoroutine(MoveObject(item1.transform, endPos1, startPos1, 0.5f));

			smeta1 = false;
			
			PlayerPrefs.SetInt(ImePuske , 2);
		}
	}
	
	public virtual void DiableItem2(){
		if(isOn2){
			
			isOn2 = false;
			
			StartCoroutine(MoveObject(item2.transform, endPos2, startPos2, 0.5f));

			smeta2 = false;
			
			PlayerPrefs.SetInt(ImePuske , 4);
			
		}
	}
	
	/// <summary>
	/// Moves item 3 back and clears its flags without writing PlayerPrefs, so the stored code stays
	/// as it was.
	/// </summary>
	public virtual void DiableItem3(){
		if(isOn3){
			
			isOn3 = false;

			StartCoroutine(MoveObject(item3.transform, endPos3, startPos3, 0.5f));

			smeta3 = false;
			
		}
	}

	public virtual void DiableItem4(){
		if(isOn4){

			isOn4 = false;

			StartCoroutine(MoveObject(item4.transform, endPos4, startPos4, 0.5f));

			smeta4 = false;
			
		}
	}

	/// <summary>
	/// Turns item 5 off only when it is on, and writes 77 under special, matching the off branch of
	/// SpecalCase.
	/// </summary>
	public virtual void DiableItem5Spec(){
		if(isOn5){
			
			isOn5 = false;
			
			StartCoroutine(MoveObject(item5.transform, endPos5, startPos5, 0.5f));

			PlayerPrefs.SetInt(special , 77);
			
		}
	}
	
	/// <summary>
	/// Rotates both iron objects back to identity only if they are turned. Nothing is stored.
	/// </summary>
	public virtual void DiableItemIron(){
		if(isOnR){

			isOnR = false;

			StartCoroutine(RotateObject(iron1.transform, rotateTo, rotateFrom, 0.5f));

			StartCoroutine(RotateObject(iron2.transform, rotateTo, rotateFrom, 0.5f));
			
		}
	}

	/// <summary>
	/// Item 5 toggle, keyed by special rather than ImePuske, so it never overwrites the other
	/// attachments' code.
	/// </summary>
	public virtual void SpecalCase(){

		if(isOn5 == false){
			
			isOn5 = true;
			
			StartCoroutine(MoveObject(item5.transform, startPos5, endPos5, 0.5f));

			PlayerPrefs.SetInt(special , 357);
		}
		
		else {
			
			isOn5 = false;
			
			StartCoroutine(MoveObject(item5.transform, endPos5, startPos5, 0.5f));

			PlayerPrefs.SetInt(special , 77);
			
		}
	}

	/// <summary>
	/// Besides moving itemS, this sets the static Prebacaj.isSuppressor flag, which all Prebacaj
	/// instances share. The codes are 11 for on and 112 for off.
	/// </summary>
	public virtual void ItemSilencer(){

		if(isOnS == false){
			
			isOnS = true;

			CallSilencer(true);
			
			StartCoroutine(MoveObject(itemS.transform, startPosS, endPosS, 0.5f));
			
			PlayerPrefs.SetInt(ImePuske, 11);
		} 

		else {
			
			isOnS = false;

			CallSilencer(false);

			Prebacaj.isSuppressor = false;
			
			StartCoroutine(MoveObject(itemS.transform, endPosS, startPosS, 0.5f));
			
			PlayerPrefs.SetInt(ImePuske, 112);
		}

	}

	/// <summary>
	/// Starts two coroutines at once so both iron objects turn in step. The codes are 13 for on and
	/// 132 for off.
	/// </summary>
	public virtual void IronRotate(){
		
		if(isOnR == false){

			isOnR = true;

			StartCoroutine(RotateObject(iron1.transform, rotateFrom, rotateTo, 0.5f));
			
			StartCoroutine(RotateObject(iron2.transform, rotateFrom, rotateTo, 0.5f));

			PlayerPrefs.SetInt(ImePuske, 13);
		} 

		else {
			
			isOnR = false;

			StartCoroutine(RotateObject(iron1.transform, rotateTo, rotateFrom, 0.5f));
			
			StartCoroutine(RotateObject(iron2.transform, rotateTo, rotateFrom, 0.5f));
			
			PlayerPrefs.SetInt(ImePuske, 132);
		}

	}

	public virtual void CallSilencer (bool bValue){
		
		Prebacaj.isSuppressor = bValue;
	}

	/// <summary>
	/// Advances i by deltaTime/time each frame and yields once per frame. Example: time 0.5 gives
	/// rate 2, so at 60 frames per second i grows by about 0.033 per frame and the move takes about
	/// 30 frames. Lerp clamps i to 1, so the last frame lands exactly on endPos.
	/// </summary>
	public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time){

		var i  = 0.0f;
		var rate  = 1.0f/time;
		while (i < 1.0f){
			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
		
	}


	/// <summary>
	/// Same timing as MoveObject, but it interpolates localRotation, so the angle is relative to
	/// the parent.
	/// </summary>
	public virtual IEnumerator RotateObject(Transform thisTransform, Quaternion  startPos, Quaternion  endPos, float time){
		var i  = 0.0f;
		var rate  = 1.0f/time;
		while (i < 1.0f){
			i += Time.deltaTime * rate;
			thisTransform.localRotation = Quaternion.Lerp(startPos, endPos, i);
			yield return null;
		}


	}

}
