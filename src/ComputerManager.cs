using UnityEngine;

public class ComputerManager : MonoBehaviour {

	public Sprite[] spriteComputer;
	public int HPComputer;
	public AudioClip soundDamage;

	void Start () {
		HPComputer = spriteComputer.Length;
	}

	/// <summary>
	/// Each hit shows the next lower sprite and stops at 0.
	/// </summary>
	public void DamageComputer () {
		if (HPComputer > 0) {
			GetComponent<AudioSource> ().PlayOneShot (soundDamage);
			HPComputer--;
			GetComponent<SpriteRenderer> ().sprite = spriteComputer [HPComputer];
		}
	}
}
