using UnityEngine;

/// <summary>
/// Score handed to the rank display; forcePush asks it to push the final score.
/// </summary>
public class CRealTimeRank : MonoBehaviour {

	public static bool forcePush = false;
	public static int score = 0;
}
