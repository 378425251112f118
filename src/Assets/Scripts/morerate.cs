/*
 * Opens store and privacy pages through Application.OpenURL; RateApp appends packageName to its
 * store query.
 */
using UnityEngine;

public class morerate : MonoBehaviour {

	public string DeveloperName;
	public string packageName;
	
	public void MoreApps()
	{
	Application.OpenURL("market://search?q=pub:Example Game Studio");
	}
	
	public void RateApp()
	{
	Application.OpenURL("market://details?id="+packageName);
	}
	
	public void OpenLinkPrivacy()
	{
	Application.OpenURL("https://studio-privacy.example/");
	}
}
