using UnityEngine;

/// <summary>
/// The end screen: GameController.endGame sets the run's score, distance and time before showing it.
/// </summary>
public class endGameController : MonoBehaviour {

	public int score;
	public float distance;
	public float time;

	public UILabel scoreLabel;
	public UILabel distanceLabel;
	public UILabel timeLabel;

	void OnEnable(){
		// The same formats as the run's labels, e.g. "1200 PTS.", "45m" and "12.30 SEC.".
		scoreLabel.text = score + " PTS.";
		distanceLabel.text = Mathf.RoundToInt(distance) + "m";
		timeLabel.text = time.ToString("0.00") + " SEC.";
	}
}
