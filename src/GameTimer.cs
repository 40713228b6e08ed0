/*
 * Counts seconds from Start and shows them as minutes:seconds until StopTimer.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour {
public Text TimerLabel ;
	public int Seconds = 0;
	

	public void Start () {
		InvokeRepeating("UpdateTimer", 1, 1);
	}


	void UpdateTimer(){
		Seconds ++;
		// Example: 125 seconds gives mins 2 and secs 5, shown as "2:05".
		var secs = Seconds%60;
		var mins = Seconds / 60;

		string timeText = string.Format("{0:0}:{1:00}", mins, secs);
		TimerLabel.text = timeText;
	}

	public void StopTimer(){
		CancelInvoke("UpdateTimer");
	}

}
