/*
 * Shows one level's number and picks the finished or unfinished colour. On release it sends that
 * number as a levelCellClick notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCell : MonoBehaviour {
	public Text text_;
	public Image block_;
	private int levelNumber_;

	public void SetValue(int _levelNumber, bool _finished) {
		levelNumber_ = _levelNumber;
		text_.text = levelNumber_.ToString();
		block_.color = _finished ? Constants.levelCellColorFinished : Constants.levelCellColorUnfinished;
	}

	public void OnRelease() {
		ListenersHolder.Notify("levelCellClick", levelNumber_);
	}
}
