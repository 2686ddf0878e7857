/*
 * Turns the screen width, measured against a reference clip, into a UI scale relative to 11.3. The
 * result is rounded to two decimals.
 */
using UnityEngine;

public class SWFUI_SCALE : MonoBehaviour
{
	private static float DEFAULT_UI_RATIO = 11.3f;
	private static float ACTUAL_UI_RATIO = DEFAULT_UI_RATIO;

	public static float GetActualUIRatio (int ScreenWidth, float TestScreenObjectWidth)
	{
		// For example, a screen 1130 wide against a clip 50 wide gives 22.6, and 22.6 / 11.3 =
		// 2.00.
		float r = ScreenWidth / TestScreenObjectWidth;
		float re = r / DEFAULT_UI_RATIO;
		ACTUAL_UI_RATIO = Mathf.Round (re * 100f) / 100f;
		return ACTUAL_UI_RATIO;
	}
}
