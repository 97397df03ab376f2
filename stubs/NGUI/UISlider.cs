// Stand-in for NGUI's UISlider: a progress bar with a value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}
