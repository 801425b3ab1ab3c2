using UnityEngine;
using UnityEngine.UI;

public class LesonsManeger : MonoBehaviour {

	public Text TextLeson;
	int numLeson;

	void Start () {
		numLeson = 0;
		TextLeson.text = Lesons () [numLeson];
	}

	/// <summary>
	/// Each dead double moves the lesson on to the next text, up to the last.
	/// </summary>
	public void DieDubler () {
		string[] lesons = Lesons ();
		if (numLeson < lesons.Length - 1) {
			numLeson++;
		}
		TextLeson.text = lesons [numLeson];
	}

	string[] Lesons () {
		return new string[] { LangManager.Leson_1, LangManager.Leson_2, LangManager.Leson_3, LangManager.Leson_4,
			LangManager.Leson_5, LangManager.Leson_6, LangManager.Leson_7, LangManager.Leson_8 };
	}
}
