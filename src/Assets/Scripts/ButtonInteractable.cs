/*
 * Enables or disables a group of buttons in turn. @bool holds the direction of the next
 * SetButtonsInteractable call, with true meaning enable.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ButtonInteractable : MonoBehaviour {

	public bool @bool  = true;
	public Button[] buttons;

	public string imepuske;
	public int PrefsBroj;

	public void Start (){
		// When the stored value under imepuske equals PrefsBroj, the buttons start enabled and the
		// next toggle disables them.
		if(PlayerPrefs.GetInt(imepuske ) == PrefsBroj){

			for (int x = 0; x < buttons.Length; x++){

				buttons[x].interactable = true;
			}
			@bool  = false;
		}
		else{
			@bool  = true;
		}


	}

	public virtual void SetButtonsInteractable (){
		if (@bool  == true){

			for (int x = 0; x < buttons.Length; x++){

				buttons[x].interactable = true;
			}
			@bool  = false;
		}
		else{
			for (int y = 0; y < buttons.Length; y++){

				buttons[y].interactable = false;
			}
			@bool  = true;
		}
	}

}
