using UnityEngine;

public class MyPlayerPrefs {

	/// <summary>
	/// PlayerPrefs holds no arrays, so the values are stored as one comma-separated string.
	/// </summary>
	public static void SaveIntArray(string key, int[] values) {
		PlayerPrefs.SetString(key, string.Join(",", values));
	}
}
