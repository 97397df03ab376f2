using UnityEngine;

public class LoadingUI : MonoBehaviour {

	public UISlider loadSlider;
	
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {
		// Copied every frame, so the slider follows progress without any callback.
		loadSlider.value = GenerateNoise.inter.curLoadValue;
	}
		
}
