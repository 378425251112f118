/*
 * Cycles a weapon's fire-mode selector when it is tapped. Each tap plays a sound, turns the
 * selector to one of pos1 to pos3, sets the static Prebacaj.modeOfFire, picks a status sprite and
 * sets the static Repertir.horizontalLimit to the full or halved default. numberOfPos chooses a
 * two-step or three-step cycle; any other value only plays the sound. isOptions and
 * mhorizontalLimit are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class FireRate : MonoBehaviour {

	public float numberOfPos;
	public float rotateValue;
	float halfFromRotate;
	[System.NonSerialized]
	private static float mhorizontalLimit;

	Repertir repertir;
	Prebacaj prebacaj;
	int mode;
	[System.NonSerialized]
	public static bool isOptions;
	public float pos1;
	public float pos2;
	public float pos3;

	AudioSource sound;
	public Sprite[] sprite;

	GameObject statusno;
	public int setMode;

	Quaternion rotateTo;
	Quaternion rotateFrom;

	public void Start (){
		
		isOptions = false;
		
		halfFromRotate = rotateValue/2;
		
		// The cycle starts from the highest mode, so the first tap goes to mode 1 when numberOfPos
		// is 2, and to mode 2 when it is 3.
		mode = (int)numberOfPos;

		statusno = GameObject.Find("Canvas/status/rate status");

		sound = GameObject.Find ("sounds/rate of fire").GetComponent<AudioSource>();

		repertir = GameObject.FindGameObjectWithTag ("rep").GetComponent<Repertir>();

		prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();

		mhorizontalLimit = Repertir.horizontalLimitDefault;

	}

	public void Update (){
		if (isOptions == false){

			for(var x = 0; x < Input.touches.Length; x++){

				Touch touch = Input.touches[x];

				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit = default(RaycastHit);

				if(Physics.Raycast(ray,out hit, 1000)){
					if(hit.collider.gameObject == this.gameObject){

						switch(touch.phase){ 

						case (TouchPhase.Began): 
							SetMode();
							break;
						}
					}
				}
			}
		}
	}


	public virtual void SetMode (){

		sound.Play();
	
		// With two positions, mode alternates between 1 and 2. Mode 1 uses pos2 and sprite[0];
		// mode 2 uses pos1, sprite[1] and setMode.
		if(numberOfPos == 2){

			if(mode == numberOfPos){

				mode = 1;
			
				Prebacaj.modeOfFire = 1;

				Repertir.horizontalLimit = mhorizontalLimit/2;

				rotateFrom = transform.rotation;
				rotateTo = Quaternion.Euler( new Vector3(0,0,pos2) );

				StartCoroutine(RotateObject(transform ,rotateFrom, rotateTo, 0.5f));

				statusno.GetComponent<Image>().sprite = sprite[0];
			}
		
			else{
				
				rotateFrom = transform.rotation;
				rotateTo = Quaternion.Euler( new Vector3(0,0,pos1) );

				StartCoroutine(RotateObject(transform ,rotateFrom, rotateTo, 0.5f));
				
				mode = (int)numberOfPos;

				Repertir.horizontalLimit = mhorizontalLimit;
			
				Prebacaj.modeOfFire = setMode;

				statusno.GetComponent<Image>().sprite = sprite[1];


			}
		}
		else if(numberOfPos == 3){

			// With three positions the cycle runs 3 to 2 to 1 to 3, so sprite needs at least three
			// entries.
			switch(mode){

			case 1:
				
				rotateFrom = transform.rotation;
				rotateTo = Quaternion.Euler( new Vector3(0,0,pos1) );
				StartCoroutine(RotateObject(transform ,rotateFrom, rotateTo, 0.5f));
				
				mode = 3;

				Repertir.horizontalLimit = mhorizontalLimit;
				
				Prebacaj.modeOfFire = 3;

				Debug.Log("full auto");

				statusno.GetComponent<Image>().sprite = sprite[2];


				break;

			case 2:
				
				rotateFrom = transform.rotation;
				rotateTo = Quaternion.Euler( new Vector3(0,0,pos3) );
				StartCoroutine(RotateObject(transform ,rotateFrom, rotateTo, 0.5f));
				
				mode = 1;
				
				Repertir.horizontalLimit = mhorizontalLimit/2;
				
				Prebacaj.modeOfFire = 1;

				statusno.GetComponent<Image>().sprite = sprite[0];
				break;

			case 3:

				Repertir.horizontalLimit = mhorizontalLimit;

				// The names are swapped here, but the call passes them in reverse order, so the
				// rotation still runs from the current rotation to pos2.
				rotateFrom = Quaternion.Euler( new Vector3(0,0,pos2) );
				rotateTo = transform.rotation;
				StartCoroutine(RotateObject(transform ,rotateTo, rotateFrom, 0.5f));
				
				mode  = 2;
				
				Prebacaj.modeOfFire = 2;

				statusno.GetComponent<Image>().sprite = sprite[1];
				break;
		
			}
		}

	}

	/// <summary>
	/// Unlike the attachment rotations, this sets world rotation. A time of 0.5 gives about half a
	/// second.
	/// </summary>
	public virtual IEnumerator RotateObject(Transform thisTransform, Quaternion  startPos, Quaternion endPos, float time){
		var i  = 0.0f;
		var rate  = 1.0f/time;
		while (i < 1.0f){
			i += Time.deltaTime * rate;
			thisTransform.transform.rotation = Quaternion.Lerp(startPos, endPos, i);
			yield return null;
		}
	}

	public virtual void DisableTouch (bool setBool ){

		isOptions = setBool;

	}

}
