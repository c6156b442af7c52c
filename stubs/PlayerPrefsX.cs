// Stand-in for PlayerPrefsX, a PlayerPrefs helper library that is not here: booleans kept as
// PlayerPrefs integers, 1 for true.
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
	public static bool GetBool(string name, bool defaultValue) => PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
}
