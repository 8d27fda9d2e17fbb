using UnityEngine;

/// <summary>
/// Converts sizes laid out on an 800x480 reference screen to the current screen, e.g. 400 at width
/// 1600 gives 800.
/// </summary>
public class Utils{

	public static float getX(float valX)
	{
		// Multiplying and dividing by 100 cancel, so the result is valX / 800 * Screen.width.
		float percent = (valX / 800f) * 100;
		return (percent / 100) * Screen.width;
	}
	public static float getY(float valY)
	{
		float percent = (valY / 480f) * 100;
		return (percent / 100) * Screen.height;
	}
	
	//Check whether the user press back key 
	
	public bool isBackKeyPressed() {
		return Input.GetKeyDown(KeyCode.Escape);
	}
	
	//get x in percentage value
	
	public static float percX(float valX)
	{
		float percent = (valX/800f)*100;
		return (percent/100)*Screen.width;
		
	}
	
	//get y in percentage value
	public static float percY(float valY)
	{
		float percent = (valY/480f)*100;
		return (percent/100)*Screen.height;
	}
}
