using UnityEngine;

public class StartScene : MonoBehaviour {
	
	// Update is called once per frame
	void Update () 
	{
	
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.Quit();
			
		}
		
	}
	
	public void StartScrene(int count) 
	{
		// count is the build index of the scene to load.
		Application.LoadLevel(count);
	}

}
