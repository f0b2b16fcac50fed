using UnityEngine;



public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartApp.StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {

		// The plugin handles the back key first, and the app quits only when it returns false.
		if(Input.GetKeyUp(KeyCode.Escape))
			if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
			    exit ();



	}
	
	void exit(){
		
		Application.Quit();
	}
	
	
}
