/*
 * Keeps the highest value passed to setMaxStreak and updates the text only on a new high; because
 * the maximum starts at 0, values of 0 or less never show.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
public class StreakController : MonoBehaviour {

	public TextMesh textMesh;
	private int _maxStreak;

	public void setMaxStreak(int value)
	{
		if(value > _maxStreak)
		{
			_maxStreak = value;
			textMesh.text = _maxStreak.ToString();
		}
	}

	public int maxStreak
	{
		get{
			return _maxStreak;
		}
	}

}
}
