/*
 * Shared singleton that runs the game flow through a static state. In Ready, the first mouse press
 * moves to BeginPlay and fires firstTab. On the next frame the queue is started and the state
 * moves to Playing, and GameOver is set by a call from outside. It also runs the white flash and
 * camera shake for wrong choices, quits on the Android back or menu key, and passes Reset on to
 * the queue, the guest rule, the game-over screen and the player.
 */
using UnityEngine;

class GameManager : MonoBehaviour, IReplay
{
	public tk2dBaseSprite whiteMask;
	public static GameManager instance = null;
	/// <summary>
	/// Static, so the state is shared and is read through the type name.
	/// </summary>
	public static GameState state{get;private set;}
	Flash flash;
	public event System.Action firstTab;
	public QueueArea queueArea;
	public GuestRule guestRule;
	public GameOver gameOver;
	public GameObject tabToStart;
	Clock clock;

	void Awake(){
		instance = this;
		flash = new Flash(whiteMask, 0.25f);
		clock = new Clock();
	}
	
	void Update(){
		UpdateState();
		// The flash advances only through this per-frame call.
		flash.Update();

		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)){
				Application.Quit();
			}
		}
	}

	void UpdateState(){
		// Playing and GameOver have no case, so input is ignored here in those states.
		switch(state){
		case GameState.Ready:
			if(Input.GetMouseButtonDown(0)){
				state = GameState.BeginPlay;

				if(firstTab != null)
					firstTab();
			}
			break;
		case GameState.BeginPlay:
			queueArea.Play();
			state = GameState.Playing;
			break;
		}
	}

	public void Reset(){
		queueArea.Reset();
		guestRule.Reset();
		gameOver.Reset();
		// Depends on Player.instance having been set in Player's Awake.
		Player.instance.Reset();
	}

	internal void Ready(){
		state = GameState.Ready;
	}

	public void PreloadMain(){
		queueArea.Ready();
	}

	public void PlayWrongEffect(){
		Debug.Log("shake& flash!");
		flash.Begin(1);
		ShakeCamera.instance.Shake(0.3f);
	}

	internal void GameOver(){
		state = GameState.GameOver;
		SceneChange.instance.SetCurSceneDir("GameOver");
	}
}
