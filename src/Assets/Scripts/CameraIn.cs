/*
 * Zooms the main orthographic camera in and out when this object is tapped through the options
 * camera, or when mZoom is called. Each zoom animates size and position together between their
 * Start values and the inspector targets, then updates a status label. A 0.5-second lock blocks
 * repeat taps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class CameraIn : MonoBehaviour {


	Camera CamButtons;
	bool isZoomed;
	Camera mCamera;
	float normalSize;
	public float zoomedSize;
	public float duration;
	Vector3 startPos;
	public Vector3 endPos;
	Text text;
	bool disableM;

	public void Start (){

		// These Start values are the zoomed-out state that zoom returns to.
		startPos = Camera.main.transform.position;

		CamButtons = GameObject.Find ("camera options").GetComponent<Camera>();

		mCamera = Camera.main;

		normalSize = mCamera.orthographicSize;

		text = GameObject.Find ("Canvas/status/zoom").GetComponent<Text>();

		disableM = false;

	}

	public void Update (){

		for(var x = 0; x < Input.touches.Length; x++){

			Touch touch = Input.touches[x];

			// Rays come from the options camera, so the collider must sit within that camera's
			// view.
			Ray ray = CamButtons.ScreenPointToRay(touch.position);
			RaycastHit hit = default(RaycastHit);

			if(Physics.Raycast(ray,out hit, 1000)){
				if(hit.collider.gameObject == this.gameObject){

					switch(touch.phase){ 

					case (TouchPhase.Began): 
						if(!disableM) StartCoroutine(zoom());
						break;
					}
				}
			}

		}
	}

	public virtual void mZoom (){

		StartCoroutine(zoom());

	}

	IEnumerator DisableClick (){
		disableM = true;
		yield return new WaitForSeconds(0.5f);
		disableM = false;
	}

	public virtual IEnumerator zoom (){
	 
		// Checked here as well as in Update, so calls through mZoom also respect the 0.5-second
		// lock.
		if(disableM == false){

			if (isZoomed == false){

				isZoomed = true;

				float i  = 0.0f;
				// Runs three times faster than duration suggests. For example, duration 1.5 gives
				// rate 2, so the animation takes about 0.5 seconds.
				float rate  = (1.0f/duration)*3;

				StartCoroutine(DisableClick());

				while (i < 1.0f){

					i += Time.deltaTime * rate;

					mCamera.orthographicSize = Mathf.Lerp( normalSize , zoomedSize , i );

					mCamera.transform.position = Vector3.Lerp(startPos, endPos, i);

					yield return null;

				}
				text.text = "-";

			}
			else{

				isZoomed = false;

				float i  = 0.0f;
				float rate  = (1.0f/duration)*3;

				StartCoroutine(DisableClick());

				while (i < 1.0f){

					i += Time.deltaTime * rate;

					mCamera.orthographicSize = Mathf.Lerp(zoomedSize, normalSize , i);

					mCamera.transform.position = Vector3.Lerp(endPos, startPos, i);

					yield return null;

				}
				text.text = "+";


			}
		}

	}
}
