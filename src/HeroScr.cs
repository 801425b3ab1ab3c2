/*
 * Copies the shared hero health, AchiveManeger.hpHero, into hp when the hero starts.
 */
using UnityEngine;

public class HeroScr : MonoBehaviour {
	public int hp;

	void Start () {
		hp = AchiveManeger.hpHero;
	}
}
