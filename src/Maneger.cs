using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level's manager on "ManagerGame". It sets time going again, since a level is loaded while
/// time is paused, and saves this level as the one to continue from.
/// </summary>
public class Maneger : MonoBehaviour {
	public GameObject TargetGO;
	public bool stasis;

	void Start () {
		// Under stasis the level runs at half speed, as HandScaner restores it.
		if (stasis) {
			Time.timeScale = 0.5f;
		} else {
			Time.timeScale = 1;
		}
		PlayerPrefs.SetString ("LastGame", SceneManager.GetActiveScene ().name);
	}
}
