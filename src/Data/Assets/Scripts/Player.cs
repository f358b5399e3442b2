/*
 * Shared singleton that holds the score, the best score stored in PlayerPrefs, and the hearts.
 * Awake sets up HOTween and a 60 fps target. Gain adds a point, tells listeners, caps the score,
 * updates the label and runs each rule's Check. Hurt takes a heart and hides the score at zero,
 * and Reset starts everything over.
 */
using UnityEngine;
using Holoville.HOTween;

class Player : MonoBehaviour, IReplay
{
	public static Player instance = null;
	private const string Key_BestScore = "PEBS";
	private const string Key_TotalScore = "PETS";
	public FontNum highScoreText;
	public event System.Action<int> check;
	int heart;
	public int score{get;private set;}
	public int bestScore{ get;private set; }
	/// <summary>
	/// Reading this has a side effect: when the score beats the best, it stores and saves it, so a
	/// second read returns false.
	/// </summary>
	public bool isHighScore{
		get{
			if(score > bestScore){
				bestScore = score;
				SaveBestScore();
				return true;
			}
			return false;
		}
	}

	public int maxScore = 9999;
	public Rule[] rules;
	public int maxHearts = 1;

	void UnloadBestScore () {
	}

	void Awake ()
	{
		instance = this;

		HOTween.Init (false, false, true);
		HOTween.EnableOverwriteManager (true);
		bestScore = PlayerPrefs.GetInt (Key_BestScore, 0);
		Application.targetFrameRate = 60;
	}

	void Start ()
	{
	}

	public void Gain ()
	{
		score++;
		if (check != null) {
			// Listeners receive the score before the maxScore cap below is applied.
			check (score);
		}

		if (score >= maxScore) {
			score = maxScore;
		}

		highScoreText.number = score;

		for (int i = 0; i < rules.Length; i++) {
			rules [i].Check (score);
		}
	}

	void SaveBestScore () {
		// Called only when score has just become bestScore, so saving score saves the new best.
		PlayerPrefs.SetInt (Key_BestScore, score);
		PlayerPrefs.Save ();
	}

	public void Reset () {
		score = 0;
		highScoreText.number = score;
		heart = maxHearts;

		for (int i = 0; i < rules.Length; i++) {
			rules [i].Reset ();
		}
	}

	public void SetScoreLabelVisible(bool value){
		highScoreText.gameObject.SetActive(value);
	}

	public void Hurt(){
		heart--;

		if(heart <= 0){
			SetScoreLabelVisible(false);
		}
	}
}
