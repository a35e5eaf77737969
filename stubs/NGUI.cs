// A small replacement for the members of the NGUI plug-in that src/ calls; NGUI itself is not here.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public static class NGUITools
{
	/// <summary>Shows or hides the object: a hidden one is neither found by GameObject.Find nor updated.</summary>
	public static void SetActive(GameObject go,bool state)
	{
		go.SetActive(state);
	}
}
