/*
 * Keeps a static instance set in Start and a running or paused state, and can freeze game time
 * briefly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public enum GameState {	
		Paused,
		Running
	}
	
	protected static GameManager _instance;
	protected GameState _currentState = GameState.Running;

	public GameState currentState {
		get {
			return _currentState;
		}
		set {
			_currentState = value;
		}
	}

	public bool isPaused {
		get {
			return _currentState == GameState.Paused;
		}
	}

	public static GameManager instance {
		get {
			return _instance;
		}
	}

	virtual public void Start() {
		_instance = this;
	}

	virtual public void Update() {
	}

	public void sleep(float time) {
		StartCoroutine(doSleep(time));
	}

	/// <summary>
	/// With timeScale at 0, scaled time stops, so the wait measures real time. It yields one frame
	/// at a time until time seconds pass, then resumes at scale 1.
	/// </summary>
	protected IEnumerator doSleep(float time) {
		Time.timeScale = 0;
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < time) {
			yield return 0;
		}
		Time.timeScale = 1;
	}

	public void quitGame() {
		Application.Quit ();
	}
}
