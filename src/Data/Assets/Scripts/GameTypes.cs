using UnityEngine;

interface IReplay {
	void Reset();
}

interface IGuestAnim {
	void Play(Transform guest);
	void Stop();
}

enum GameState {None, Ready, BeginPlay, Playing, GameOver}
public enum JuggleType {LeftRight, UpDown}
public enum StretchType {H, V}
public enum NumAlign {Center, Left}

class Guest {
	public string name;
	public Sex sex;
}
