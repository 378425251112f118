/*
 * Plays a shell sound each time a particle hits this object, alternating between two AudioSources
 * found by scene path at Start; menja records which one plays next.
 */
using UnityEngine;

public class ShellSoundPlayer : MonoBehaviour {

	AudioSource audios;
	AudioSource audios2;
	int menja=1;

	// Use this for initialization
	void Start () {
		audios = GameObject.Find ("sounds/shell 1").GetComponent<AudioSource>();
		audios2 = GameObject.Find ("sounds/shell 2").GetComponent<AudioSource>();
	}

	void OnParticleCollision(){
		
		if(menja==1){
		audios.PlayOneShot(audios.clip, 1 );
		menja=2;}
		else
			{audios2.PlayOneShot(audios2.clip, 1 );
			menja=1;
		}

	}
}
