/*
 * Slides one object between two inspector positions when it is tapped, unless options are open,
 * and hides the dugme object while it moves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ToggleItem : MonoBehaviour {

	public GameObject dugme;
	public GameObject item1;
	public Vector3 startPos1;
	public Vector3 endPos1;
	public bool isOn1;
	bool disableM;
	
	public void Start(){
		
		// With no item assigned, the script moves its own object.
		if(item1 == null){item1 = gameObject;}
		
		
	}

	public void Update(){

		for(var x = 0; x < Input.touches.Length; x++){

			Touch touch = Input.touches[x];

			Ray ray = Camera.main.ScreenPointToRay (touch.position);
			RaycastHit hit = default(RaycastHit);

			if(Physics.Raycast(ray,out hit, 1000)){
				// Compares against item1, so the tap must hit the moving object's own collider.
				if(hit.collider.gameObject == item1.gameObject){

					switch(touch.phase){ 

					case (TouchPhase.Began): 
						if(Prebacaj.isOptions == false && disableM == false){
							ObjectOne();
						}
						break;
					}
				}
			}

		}
	}
	
	public virtual void ObjectOne(){
		
		if(isOn1 == false){

			isOn1 = true;
			
			if(dugme != null){ dugme.SetActive(false);}
			
			// dugme stays inactive until MoveObject finishes and reactivates it.
			StartCoroutine(MoveObject(item1.transform, startPos1, endPos1, 0.5f));

			StartCoroutine(DisableClick());


		}
		
		else{
			
			isOn1 = false;
			
			if(dugme != null){ dugme.SetActive(false);}
			
			StartCoroutine(MoveObject(item1.transform, endPos1, startPos1, 0.5f));

			StartCoroutine(DisableClick());

		}


		
		
	}
	
	public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time){
		
		var i  = 0.0f;
		var rate  = 1.0f/time;
		while (i < 1.0f){
			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}

		if(dugme != null){ dugme.SetActive(true);}
		
	}

	IEnumerator DisableClick (){
		disableM = true;
		// 0.6 seconds outlasts the 0.5-second move, so another tap cannot start before the move
		// ends.
		yield return new WaitForSeconds(0.6f);
		disableM = false;
	}
		
}
