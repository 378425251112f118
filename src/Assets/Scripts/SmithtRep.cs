/*
 * Turns a one-finger vertical drag on this object's collider into a tilt of up to 30 degrees,
 * given with opposite signs to targetItem and OkObject. Once this object's z rotation reaches 10
 * it sets the "bure" animator integer and, while the static canPlay holds, marks SmithPreb ready
 * to fire. On release, a tilt above 30 locks dragging; otherwise prenesi eases both objects back
 * to the rotations captured at Start. SmithPlayAnim and SmithPreb are disabled during a drag and
 * re-enabled on release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SmithtRep : MonoBehaviour {
	
	public GameObject targetItem;
	public bool firstBooleanEndRep;
	RaycastHit hit;
	public float clampedz=0;
	public float rotationRate=0.5f;
	public Animator animatorHelp;
	public Animator burenceAnimator;
	static public bool priviRep = false;
	float nextFire = 0;
	public AudioClip repertir;
	public AudioClip repPushed;
	static public bool lockedTouch=false;
	static public bool lockedMode=false;
	public TextMesh text1;
		
	public Transform from;
	public Transform ToTransform;
	public Transform fromOk;
	public Transform ToOkTransform;
	public bool checkOne = true;
	public bool checkTwo=false;
	
	public Quaternion rotateTo;
	public Quaternion rotateFrom;
	public SmithPreb prebacaj;
	
	
	public GameObject OkObject;
	
	public Quaternion rotateToOk;
	public Quaternion rotateFromOk;
	public Animation anim;
	public GameObject parts;
	public SmithBureRotate rotate;
	public GameObject bureImage;
	public GameObject RealBure;
	public GameObject okCollider;


	static public bool canPlay = true;
	public SmithPreb preb;


	
	// Use this for initialization
	void Start () {
		// With multi-touch off, Input.touches reports one touch at most, so only one drag drives
		// clampedz.
		Input.multiTouchEnabled = false;

		// These snapshots are the rest poses that prenesi eases back to; moving the from
		// transforms later has no effect.
		rotateTo=ToTransform.rotation;
		rotateFrom=from.rotation;
		rotateToOk =ToOkTransform.rotation;
		rotateFromOk=fromOk.rotation;
		anim = parts.GetComponent<Animation>();
		
		
		
	}
	
	
	
	
	// Update is called once per frame
	void Update () {

		foreach (Touch touch in Input.touches) {
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit = new RaycastHit();
			switch(touch.phase) {
				case TouchPhase.Moved:
					// drag the object around
					if (Physics.Raycast(ray, out hit, 1000) && hit.collider != null && hit.collider.gameObject == gameObject) {

						RealBure.GetComponent<SmithPlayAnim>().enabled=false;
						okCollider.GetComponent<SmithPreb>().enabled=false;
						
						
						
						if(!lockedTouch)
						{
							// Drag delta accumulates within -30..0: from 0, a delta of -12 gives
							// -12, so targetItem gets z 12 and OkObject z -12; further downward
							// drag stops at -30.
							clampedz = Mathf.Clamp(clampedz + touch.deltaPosition.y, -30, 0);
							Vector3 rotacija= transform.rotation.eulerAngles;
							Vector3 first =new Vector3(rotacija.x,rotacija.y,-clampedz);
							Quaternion rot = targetItem.transform.rotation;
							rot.eulerAngles =first;
							targetItem.transform.rotation = rot;
						
							Vector3 second =new Vector3(rotacija.x,rotacija.y,clampedz);
							Quaternion rot2 = OkObject.transform.rotation;
							rot2.eulerAngles =second;
							OkObject.transform.rotation = rot2;
							
							
							if(transform.rotation.eulerAngles.z >=10)
							{

								// The integer is set only while it still reads 0, so holding past
								// the threshold does not re-trigger it.
								if(burenceAnimator.GetInteger("bure")==0)
								{
								burenceAnimator.SetInteger("bure", 1);
								
								// rotateWhell clears the static flag, so readyToFire is raised at
								// most once while canPlay stays false.
								if(canPlay==true){
								rotateWhell();
								SmithPreb.readyToFire=true;}
								}
								
							}
						
					
						
						}
						}
						
	
						break;
				case TouchPhase.Ended:
				// At or below 30 degrees the drag is undone; above it the pose is kept and
				// dragging stays locked.
				if(!(transform.rotation.eulerAngles.z >30))
					{StartCoroutine(prenesi());
					lockedTouch=false;
					clampedz=0;}
					else
					{lockedTouch=true;}
					RealBure.GetComponent<SmithPlayAnim>().enabled=true;
					okCollider.GetComponent<SmithPreb>().enabled=true;
					
					break;
				case TouchPhase.Canceled:
				if(!(transform.rotation.eulerAngles.z >30))
					{StartCoroutine(prenesi());
					lockedTouch=false;
					clampedz=0;}
					else
					{lockedTouch=true;}
					RealBure.GetComponent<SmithPlayAnim>().enabled=true;
					okCollider.GetComponent<SmithPreb>().enabled=true;
					
					break;
			}
		}
		
		
		
	}


	IEnumerator prenesi(){
		yield return new WaitForSeconds(.3f);
		// While the hammer animation plays, both objects are left where the drag put them.
		if(!anim.IsPlaying("SmithHammer")){
				
				
				rotateTo=transform.rotation;
				rotateToOk =OkObject.transform.rotation;
				StartCoroutine(RotateObject(transform, rotateTo, rotateFrom, 0.2f));
				StartCoroutine(RotateOk(transform, rotateToOk, rotateFromOk, 0.2f));

				
				
			
			}
	}
	
	/// <summary>
	/// checkOne and checkTwo form an exclusive pair; repeat calls of either method change nothing.
	/// </summary>
	public void Nategnut(){
	if(!checkTwo)
		{
		checkTwo=true;
		checkOne=false;
		}
	}
	public void NijeNategnut(){
	if(!checkOne)
		{
		checkTwo=false;
		checkOne=true;
		}
	}
	
	public IEnumerator RotateObject(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
	{
		
		var i= 0f;
		// i grows by deltaTime/time each frame: with time 0.2 at 60 frames per second it rises
		// about 0.083 per frame, reaching 1 in about 12 frames.
		var rate= 1f/time;
		while(i<1)
		{
			i += Time.deltaTime *rate;
			thisTransform.transform.rotation = Quaternion.Lerp(startPos, endPos,i);
	yield return null;
	// Cleared after every yielded frame, so dragging is unlocked and clampedz zeroed while the
	// ease-back runs.
	lockedTouch=false;
	clampedz=0;
		}

	}
	
	/// <summary>
	/// Moves OkObject whatever transform is passed in; only the rotations and time are used.
	/// </summary>
	public IEnumerator RotateOk(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
	{
	
		var i= 0f;
		var rate= 1f/time;
		while(i<1)
		{
			i += Time.deltaTime *rate;
			OkObject.transform.rotation = Quaternion.Lerp(startPos, endPos,i);
	yield return null;
	lockedTouch=false;
	clampedz=0;
		}

	}
	
	public void rotateWhell(){
	canPlay=false;
	}
}
