/*
 * Animates a button press on this object: a touch that begins on its collider tilts it or slides
 * it along negative local x by animationValue, and ending or cancelling that touch plays the
 * motion back. The static isOptions flag, set through DisableTouch, suspends touch handling for
 * every instance at once.
 */
using UnityEngine;
using System.Collections;

public class rotateOk : MonoBehaviour {


    static public bool isOptions = false;

	bool isTouching =false;
	
	Transform from;
	Transform to;
	
	public bool isRotateType=true;
	public float animationValue;
	
	bool lockedTouch=false;
	
	
	Quaternion rotateTo;
	Quaternion rotateFrom;
	Vector3 startPos;
	Vector3 EndPos;
	
	// Use this for initialization
	void Start () 
	{
		isTouching =false;
		rotateFrom= Quaternion.Euler(new Vector3(0,0,0));
		
		// The pressed position is the resting local position shifted by -animationValue on x; with
		// x 1 and animationValue 0.2, a press slides from 1 to 0.8 and release returns to 1.
		startPos=new Vector3(this.transform.localPosition.x-animationValue,this.transform.localPosition.y,this.transform.localPosition.z);
		EndPos=this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isOptions)
		{
			foreach (Touch touch in Input.touches) {
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit = new RaycastHit();
				switch(touch.phase) {
					case TouchPhase.Began:
						if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject) {
							isTouching =true;
							if(!lockedTouch)
							{	
								if(isRotateType){
									// This is an absolute rotation, not one relative to the rest
									// pose: animationValue 10 tilts to -10 degrees about z in 0.07
									// seconds.
									rotateTo= Quaternion.Euler(new Vector3(0,0,-animationValue));
									StartCoroutine(RotateObject(transform, rotateFrom, rotateTo, 0.07f));
								}
								else
								{StartCoroutine(okTranslate(transform, EndPos,startPos,0.05f ));}
							}	
						}
						break;
					case TouchPhase.Ended:
				
									// isTouching makes only the release of a touch that started on
									// this object play the return.
									if(isTouching==true){
									FinishHim();
									isTouching=false;}
						break;
						
					case TouchPhase.Canceled:
							
							if(isTouching==true){
							FinishHim();
							isTouching=false;}
						break;
				}
			}
		}
	}
	
	
	public void FinishHim()
	{
		if (isRotateType)
		{
			rotateFrom=transform.rotation;
			rotateTo= Quaternion.Euler(new Vector3(0,0,0));
			StartCoroutine(RotateObject(transform, rotateFrom, rotateTo, 0.1f));
		}
		else
		{StartCoroutine(okTranslate(transform, startPos,EndPos,0.1f ));}
		
	}
	
	public IEnumerator RotateObject(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
	{

		var i= 0f;
		var rate= 1f/time;
		while(i<1)
		{
			i += Time.deltaTime *rate;
			thisTransform.transform.rotation = Quaternion.Lerp(startPos, endPos,i);

			yield return null;
		}
		lockedTouch=false;
		// Resetting to identity makes the next press start from zero rather than from the rotation
		// FinishHim captured.
		rotateFrom= Quaternion.Euler(new Vector3(0,0,0));

	}

	public IEnumerator okTranslate(Transform bullettransform, Vector3 startPos, Vector3 endPos, float time)
	{
		
		var i= 0f;
		var rate= 1f/time;
		while(i<1)
		{
			i += Time.deltaTime *rate;
			bullettransform.localPosition = Vector3.Lerp(startPos, endPos,i);
			yield return null;
		}
		lockedTouch=false;

	}

    public void DisableTouch(bool setBool)
    {
        isOptions = setBool;
    }

}
