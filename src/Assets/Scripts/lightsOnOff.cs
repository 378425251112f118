/*
 * Toggles a light when a touch begins on this object's collider, unless Prebacaj.isOptions is set.
 */
using UnityEngine;

public class lightsOnOff : MonoBehaviour {
	
	public bool isOn = false;
	public GameObject button;
	public GameObject LightSlika;
	public AudioSource sound;
	public bool inverseButton=false;
	// Use this for initialization
	void Start () {
		
		isOn=false;
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
				foreach (Touch touch in Input.touches) {
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject) {
			switch(touch.phase) 
			{
		   case TouchPhase.Began:
			if(!Prebacaj.isOptions)
					{

					UkljuciSvetlo();
					
					}
					break;
			}
}}
	}
	
public void UkljuciSvetlo()
{

// Each call flips isOn: LightSlika mirrors it, button mirrors it or its inverse depending on
// inverseButton, and the same sound plays for on and off.
if(isOn==false)
				{
				
				isOn=true;
				
				if(!inverseButton){button.SetActive(true);}
				else{button.SetActive(false);}
				
				LightSlika.SetActive(true);
				sound.Play();
				}else{
				
				isOn=false;
				if(!inverseButton){button.SetActive(false);}
				else{button.SetActive(true);}
				LightSlika.SetActive(false);
				sound.Play();
				}

			
}
}
