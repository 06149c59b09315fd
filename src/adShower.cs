using UnityEngine;
using UnityEngine.Advertisements;


public class adShower : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Advertisement.Initialize("YOUR_GAME_ID") ;
		// The first ad comes after 30 seconds, then another every 10 seconds.
		InvokeRepeating("Show", 30, 10);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Show()
	{
		Advertisement.Show();
	}
}
