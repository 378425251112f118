/*
 * Keeps one named tint on every sprite under this object and restores it from PlayerPrefs at
 * Start. After RainOn, FixedUpdate fades the sprites between two colors, and the next ChangeColor
 * call stops the fade.
 */
using UnityEngine;
using System.Collections.Generic;
//This changes the color of any sprites attached to this gameobject and its children based on player settings

public class ColorChange : MonoBehaviour 
{

	public string ImePuske;
	public int brojPuske;
	private Dictionary<string, Color> colors = new Dictionary <string, Color>();
	private SpriteRenderer[] sprites;
	public Color color1 = Color.blue;
	public Color color2 = Color.yellow;
	
	//The duration of the effect
	private float duration = 0.4f;
	
	private float colorValue = 2.5f;
	
	//Switch	
	bool rainOn = false;
	
	void Start () 
	{
	rainOn = false;
	// Cached once, so sprites added under this object later are never tinted.
	sprites = this.GetComponentsInChildren<SpriteRenderer>();
	
		if(PlayerPrefs.HasKey(ImePuske))
		{
		string boja=PlayerPrefs.GetString(ImePuske);
		ChangeColor(boja);
		}
	
	}

void FixedUpdate () 
	{
		RainBow ();
	}
 	
	public void ChangeColor (string boja) {
	rainOn = false;
	colors["blue"] = new Color32(0, 181, 255, 255);
	colors["red"] = Color.red;
	colors["yellow"] = new Color32(255, 227, 0, 255);
	colors["green"] = Color.green;
	colors["gray"] = Color.gray;
	
	// The name must be one of the five keys above; any other value makes the dictionary indexer
	// throw before anything is saved.
	color1=colors[boja];
	color2 = new Color(Random.value, Random.value, Random.value);
	
	
	SaveColor(boja);
	
	foreach(SpriteRenderer ua in sprites)
		{
			
			ua.color = colors[boja];
		}
		
	}
	

public virtual void SaveColor(string boja)
{
PlayerPrefs.SetString(ImePuske,boja);
}

	void RainBow () 
{
if( rainOn == true)
	{
	// ping-pongs the value between 0.0f and 1.0f
	float t = Mathf.PingPong(Time.time, duration) / duration;
	
	// Example: at Time.time 0.5, PingPong(0.5, 0.4) is 0.3, so t is 0.75, three quarters of the
	// way from color1 to color2.
	foreach(SpriteRenderer ua in sprites)
		{
		ua.color = Color.Lerp(color1, color2, t);
		}
	}
	
}
	
	public void RainOn () 
{
	
	// A second call while fading is already on picks two fresh random colors.
	if(rainOn == true)
	{
	color2 = new Color(Random.value, Random.value, Random.value);
	color1 = new Color(Random.value, Random.value, Random.value);
	}
	
	rainOn = true;
	
}	
	
}
