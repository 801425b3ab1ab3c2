/*
 * Shows a MovieTexture with its audio on a RawImage and, once the movie stops, loads MainMenu
 * asynchronously behind a loading object. LoadNextLVL can also be called directly; loadGame lets
 * only one load start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class PlayVideo : MonoBehaviour {
	public GameObject LoadinNewLvl;

	public bool loadGame;
	public MovieTexture movie;
	private AudioSource audio;
	private bool stopIsPlayer;
	// Use this for initialization
	void Start () {
		GetComponent<RawImage> ().texture = movie;
		audio = GetComponent<AudioSource> ();
		audio.clip = movie.audioClip;

		movie.Play ();
		audio.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!movie.isPlaying && !stopIsPlayer) {
			LoadNextLVL ("MainMenu");
			// Stops Update from calling LoadNextLVL again on every later frame.
			stopIsPlayer = true;
		}
	}


	public void LoadNextLVL(string NameNextLvl){
		// A zero timeScale does not stall the coroutine, because yield return null waits for
		// frames, not for scaled time.
		Time.timeScale = 0;
		LoadinNewLvl.SetActive (true);
		if (!loadGame) {
			StartCoroutine (LoadSceneAdd (NameNextLvl));
			loadGame = true;
		}
			
	}

	IEnumerator LoadSceneAdd( string name )
	{
		Debug.Log("about to load!");
		var async = SceneManager.LoadSceneAsync( name );
		// With activation held back, progress stops at 0.9, so the loop waits for that value and
		// then lets the scene switch.
		async.allowSceneActivation = false;
		while( async.progress < 0.9f )
		{
			Debug.Log("loading " + async.progress.ToString("n2"));
			yield return null;
		}
		Debug.Log("loaded!!");
		async.allowSceneActivation = true;
	}

}
