/*
 * Opens and closes the main menu animation, hiding the gms objects and the build button while the
 * menu is open. BlurOn and BlurOff turn touch input on the weapon scripts off and on.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuScript : MonoBehaviour {


	Camera mainCamera;
	Animation anim;
	Prebacaj prebacaj;
	Reload relaod;
	Repertir repertir;
	Button buttonBuild;
	FireRate firerate;
	rotateOk roatateok;
	public GameObject[] gms;

	bool isOn;

	public void Start (){

		anim = GetComponent<Animation>();

		buttonBuild = GameObject.FindGameObjectWithTag("button build").GetComponent<Button>();

		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera>();

		prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();

		// Reload and Repertir exist only for non-revolver weapons and may be missing, so both
		// fields can stay null.
		if(prebacaj.revolver.isRevolver == false){

			if(GameObject.FindGameObjectWithTag("magazin") != null){
				relaod = GameObject.FindGameObjectWithTag("magazin").GetComponent<Reload>();
			}

			if(GameObject.FindGameObjectWithTag("rep") != null){
				repertir = GameObject.FindGameObjectWithTag("rep").GetComponent<Repertir>();
			}

		}

		roatateok = GameObject.FindGameObjectWithTag("ok").GetComponent<rotateOk>();


	}

	public virtual void BlurOn (){

		prebacaj.DisableTouch(true);
		// Repertir is handled only inside this check, so it is left untouched whenever Reload was
		// not found.
		if(prebacaj.revolver.isRevolver == false && relaod != null){
			
			relaod.DisableTouch(true);

			if(repertir != null) repertir.DisableTouch(true);

		}
		roatateok.DisableTouch(true);
		Debug.Log("sdsd");
	}

	public virtual void BlurOff (){

		prebacaj.DisableTouch(false);
		if(prebacaj.revolver.isRevolver == false && relaod != null){
			
			relaod.DisableTouch(false);

			if(repertir != null) repertir.DisableTouch(false);

		}
		roatateok.DisableTouch(false);

		Debug.Log("sdsd");
	}

	/// <summary>
	/// isOn tracks the open state. Opening plays menu open, hides gms and disables the build
	/// button; closing reverses all three.
	/// </summary>
	public virtual void ShowHideMenu(){

		if (isOn){

			anim.Play("menu close");

			for (int x = 0; x < gms.Length; x++){

				gms[x].SetActive(true);

			}

			buttonBuild.interactable = true;

			isOn = false;

		} 
		else {

			anim.Play("menu open");

			for (int y = 0; y < gms.Length; y++){

				gms[y].SetActive(false);

			}

			buttonBuild.interactable = false;

			isOn = true;

		}
	}
}
