using UnityEngine;

public class ProgressBarScript : MonoBehaviour {
	private UISlider slider;

	// Use this for initialization
	void Awake () {
		slider = GetComponent<UISlider>();
		
		// Exit if no slider found
		if (slider == null) return;
	}
	void Start () {
		// Starts the bar one fifth full, since sliderValue runs from 0 to 1.
		SliderUpdate(0.2f);
	}
	
	public void SliderUpdate (float x) {
		slider.sliderValue = x;
	}
}
