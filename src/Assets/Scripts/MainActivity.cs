/*
 * On start, records a first-run time stamp, sets a showed flag to 0 once the given hours have
 * passed, and sets landscape-right autorotation from a saved preference.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MainActivity : MonoBehaviour {

	int date;
	int expDate;
	public int hours;

	public void Start(){

		// Current local time as a 10-digit yyyyMMddHH integer. expDate is the stored stamp plus
		// hours, as a plain integer sum.
		date = int.Parse(System.DateTime.Now.ToString("yyyyMMddHH"));
		expDate = PlayerPrefs.GetInt( "vrmeme" , 0 ) + hours;

		if (!PlayerPrefs.HasKey ("vrmeme")) {PlayerPrefs.SetInt ("vrmeme" , date);
		}
		else {

			if(expDate <= date){

				if(!PlayerPrefs.HasKey("showed")){
					
					PlayerPrefs.SetInt("showed" , 0);

				}
			}
		}

		if(PlayerPrefs.GetInt("screen" , 0) == 1){

			Screen.autorotateToLandscapeRight = true;
			Screen.orientation = ScreenOrientation.AutoRotation;

		}
		else{

			Screen.autorotateToLandscapeRight = false;
			Screen.orientation = ScreenOrientation.AutoRotation;

		}

	}

	public void Update(){
		

	}

	public virtual void TimeToUnlock (){

		Debug.Log("ceka se = " + (expDate-date).ToString());

	}

}
