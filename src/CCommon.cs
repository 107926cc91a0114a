using UnityEngine;
using UnionAssets.FLE;

/// <summary>
/// Shared game state read and written by many scripts; values persist across rounds until Init
/// resets them.
/// </summary>
public class CCommon : MonoBehaviour {

	public static int volume = 1;							// 현재 볼륨
	public static int curFruit = 5;
	public static int curScore = 0;							// 현재 점수
	public static int highScore = 0;						// 최고 점수
	public static int curChickenLeg = 0;					// 현재 닭다리
	public static float speedArrowTime = 0f;				// 완전꽃히는 화살 시간
	public static bool isPaused = false;
	public static bool isHelp = true;                    // 메인화면 이미지 표시
	public static bool isWarning = true;                    // 주의창
}
