/*
 * Holds static state shared by the game scene: current GameState, chosen color and value, whether
 * a piece can be selected, the loaded level colors, and scale vectors. Its helpers read a single
 * touch and return screen coordinates rounded to four decimals. They return x = -1000 when there
 * is not exactly one touch in the expected phase.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameConstants
{ 

	public enum GameState { LOADING = 0, IDLE = 1, SELECT = 2, DESELECT = 3, PAUSEANIMATION = 4, PAUSE = 5, FINISH = 6, AFTERFINISH = 7};
	public static GameState						gameState_ = GameState.LOADING;

	public static float 						bottomHolders_ = -6.5f;
	
	public static int 							colorValue_;
	public static Color 						color_ = Color.clear;
	public static bool 							canSelectPiece_ = false;

	public static List<Color>					loadedColorList_;

	public static Vector3 						colorBucketNormal_ = new Vector3(1.7f, 2.7f, 1f);
	public static Vector3 						colorBucketPage_ = new Vector3(2.5f, 2.7f, 1f);
	public static Vector3 						pieceScaleGrow_;
	public static Vector3 						gridBlockGrow_ = new Vector3(1.055f, 1.055f, 1.055f);

	/// <summary>
	/// A quarter inch expressed in pixels from the screen dpi.
	/// </summary>
	public static float selectedPiecePadding = Constants.dpi * 0.25f;
	
	public static string GetPieceQuantityText(int _quantity)
	{
			// For 3 this returns "x3".
			return "x"+_quantity;
	}

	public static Vector3 GetPointDownPosition()
	{
		
		
		Vector3 returnVector = new Vector3(-1000, 0, 0);
		
		if (Input.touches.Length == 1)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
			{
				returnVector.x = (float)Math.Round(touch.position.x, 4);
				returnVector.y = (float)Math.Round(touch.position.y, 4);
			}
		}
		
		return returnVector;
	}
	
	public static Vector3 GetPointPosition()
	{
		
		
		Vector3 returnVector = new Vector3(-1000, 0, 0);
		
		if (Input.touches.Length == 1)
		{
			Touch touch = Input.touches[0];
			// Only moving or held touches count, so the frame a touch begins or ends returns the
			// sentinel; GetPointDownPosition covers the begin frame.
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				returnVector.x = (float)Math.Round(touch.position.x, 4);
				returnVector.y = (float)Math.Round(touch.position.y, 4);
			}
		}
		
		return returnVector;
	}
}
