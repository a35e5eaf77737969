using UnityEngine;

/// <summary>
/// The Hero: holds HP, MP and gold for the pickups and enemies, and starts a level with the saved gold.
/// </summary>
public class hero : MonoBehaviour {
	public int heroHp=100;
	public int heroMp=100;
	public int goldnumber;
	// Use this for initialization
	void Start () {
		goldnumber=PlayerPrefs.GetInt("GoldNumber");
	}
	void RecriverInjurt_enemy1(int a)
	{
		heroHp-=a;
	}
}
