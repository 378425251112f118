/*
 * Opens and closes an animated customization menu. While it is open, touch input is stopped on the
 * weapon scripts and a set of objects is hidden. The Reload and Repertir lookups happen only for
 * non-revolver weapons and may stay null, so both are null-checked before use.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CustomizePopUp : MonoBehaviour {

	bool isShowing; 
	Animator animator;
	Button bOptions;
	Repertir repertir;
	Prebacaj prebacaj;
	Reload reload;
	rotateOk roatateok;
	public GameObject[] gms;

	public void Start(){
			
		bOptions = GameObject.FindGameObjectWithTag("button options").GetComponent<Button>();

		animator = GetComponent<Animator>();

		// Requires an object tagged ok that carries both Prebacaj and rotateOk components.
		prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();

		if(prebacaj.revolver.isRevolver == false){

			if(GameObject.FindGameObjectWithTag("magazin") != null){
				reload = GameObject.FindGameObjectWithTag("magazin").GetComponent<Reload>();
			}

			if(GameObject.FindGameObjectWithTag("rep") != null){
				repertir = GameObject.FindGameObjectWithTag("rep").GetComponent<Repertir>();
			}

		}

		roatateok = GameObject.FindGameObjectWithTag("ok").GetComponent<rotateOk>();

	}

	public virtual void ShowHide (){

		if (!isShowing) {

			isShowing = true;

			animator.SetInteger("NeonMenuInt" , 1);

			bOptions.interactable = false;

			prebacaj.DisableTouch(true);

			if(prebacaj.revolver.isRevolver == false){

				if(reload != null) reload.DisableTouch(true);

				if(repertir != null) repertir.DisableTouch(true);

			}

			roatateok.DisableTouch(true);

			for (int x = 0; x < gms.Length; x++){

				gms[x].SetActive(false);

			}


		} 
		else {
			animator.SetInteger("NeonMenuInt" , 0); 

			isShowing = false;

			bOptions.interactable = true;

			prebacaj.DisableTouch(false);

			if(prebacaj.revolver.isRevolver == false){

				if(reload != null) reload.DisableTouch(false);

				if(repertir != null) repertir.DisableTouch(false);

			}

			roatateok.DisableTouch(false);

			for (int y = 0; y < gms.Length; y++){

				gms[y].SetActive(true);

			}

		}
	}

	/// <summary>
	/// Sets NeonMenuInt to broj, or back to 0 if it already holds broj, so a second press of the
	/// same button closes that panel. For example, value 2 with broj 2 becomes 0. isShowing is not
	/// changed here.
	/// </summary>
	public virtual void AnimSetInt ( int broj  ){


		if(animator.GetInteger("NeonMenuInt") != broj){

			animator.SetInteger("NeonMenuInt" , broj);

		}
		else{

			animator.SetInteger("NeonMenuInt" , 0);

		}

	}
}
