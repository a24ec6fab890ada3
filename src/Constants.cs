/*
 * Holds global tuning values for the menus and game: animation durations, UI colors, layout sizes
 * derived from the screen, a shared menu state, and small color and sizing helpers. Static
 * initializers run in declaration order, so later fields such as canvasWidth use the width and
 * height captured above. These screen values are read once and do not follow later resolution
 * changes.
 */
using UnityEngine;

public class Constants {

	public enum MenuState { LOADING = 0, PACKAGE = 1, CHANGING = 2, LEVELS = 3 };

	public static float						dpi = Screen.dpi;
	public static float						height = Screen.height;
	public static float						width = Screen.width;
	
	public static Color 					buttonDisabledColor = ConvertColor(165.0f,165.0f,165.0f, 1.0f);
	public static Color 					buttonEnabledColor = ConvertColor(50.0f,50.0f,50.0f, 1.0f);
	public static Color 					defaultColor = ConvertColor(223.0f,223.0f,223.0f, 1.0f);
	public static Color 					textsColor = ConvertColor(70.0f,70.0f,70.0f, 1.0f);

	public static float						maxLevelCellsPerLine;
	public static float						loadingDuration = 1.5f;
	/// <summary>
	/// With the default 1.5 s this is 0.15 s per line.
	/// </summary>
	public static float						loadingDurationLine = Constants.loadingDuration / 10;
	public static float 					dimTranstionTime = 0.4f;
	public static float 					paintTransitionTime = 0.3f;
	public static float 					pieceScaleTimeGrow = 0.3f;
	public static float 					pieceScaleTimeShrink = 0.2f;
	public static float 					pieceScaleTimeHide = 0.1f;
	public static float 					pieceHolderTransitionTimeHide = 0.3f;
	public static float 					pieceHolderTransitionTimeShow = 0.3f;
	public static float 					colorHolderTransitionTime = 0.3f;
	public static float 					finishAnimationGrowTime = 0.2f;
	public static float 					finishAnimationShrinkTime = 0.3f;
	public static float 					menuAnimationTime = 0.4f;
	public static float 					menuButtonBackPackageAnimationTime = 0.4f;
	public static float						packageCellAnimationFadeTime = 0.4f;
	public static float						packageCellAnimationSelectionTimeDelay = 0.1f;
	public static float						levelLineAnimationTime = 0.4f;
	public static float						levelLineDelayBetweenLines = 0.15f;

	/// <summary>
	/// Width of a canvas normalized to 1000 units tall. For a 1080x1920 portrait screen this is
	/// 1000/1920*1080 = 562.5.
	/// </summary>
	public static float						canvasWidth = (1000.0f/height)*width;
	public static float						canvasToScreenWidth = (Constants.width / Constants.height) * 10.0f;
	/// <summary>
	/// Continuing that example, levelCellBounds is 110 + 562.5*0.05 = 138.125 and levelsPerLine is
	/// 562.5/138.125, about 4.07.
	/// </summary>
	public static float						levelCellBounds = (110.0f + (Constants.canvasWidth * 0.05f));
	public static float						levelVisibleLines = Constants.levelCellBounds / 800.0f;
	public static float						levelsPerLine = Constants.canvasWidth / levelCellBounds;
	public static Color						levelCellColorUnfinished = ConvertColor(242, 242, 242, 1);
	public static Color						levelCellColorFinished = ConvertColor(212, 216, 255, 1);
	public static float						levelCellAnimationSelectionTimeUp = 0.1f;
	public static float						levelCellAnimationSelectionTimeDown = 0.1f;
	public static Color						selectedLevelColor = ConvertColor(212, 216, 255, 1);
	public static Color						unselectedLevelColor = ConvertColor(242, 242, 242, 1);
	public static Color						whiteColor = ConvertColor(255, 255, 255, 1);
	/// <summary>
	/// GetCellColor cycles through these four entries.
	/// </summary>
	public static Color[]					cellColors = { ConvertColor(255, 112, 112, 1), ConvertColor(112, 192, 255, 1), ConvertColor(255, 214, 92, 1), ConvertColor(124, 214, 140, 1) };
	public static bool						isTouch = false;
	
	//Menu vars p/ o funcionamento do cálculo
	public static float 					test = -canvasToScreenWidth/2.0f;
	public static float 					asd = 1.0f+(60.0f/width);
	public static float 					packageCellSelectorLeftSize = -canvasToScreenWidth/2.0f - 1.0f; // Pouco além do tamanho da tela
	public static Color 					packageCellNoColor = ConvertColor(255, 255, 255, 1);
	public static Color 					packageCellInitialColor = ConvertColor(242, 242, 242, 1);
	public static MenuState 				menuState = MenuState.LOADING;

	public static string GetRateURL()
	{
		return "https://play.google.com/store/apps/details?id=com.example.inkd";
	}

	public static string GetTwitterURL()
	{
		return "https://twitter.example/gamestudio";
	}

	public static string GetFacebookURL()
	{
		return "https://facebook.example/gamestudio";
	}



	/// <summary>
	/// Picks a banner height from the screen height in inches (32 up to 2.5 in, 50 up to 4.5 in,
	/// otherwise 90) and scales it by dpi/160. For 1920 px at 480 dpi, 4 in selects 50, and 50
	/// times 3 gives 150. If dpi is 0 the inch value is infinite, 90 is chosen, and the result is
	/// 0.
	/// </summary>
	public static float SmartBannerHeight()
	{
		float inches = Constants.height / Constants.dpi;
		float standardSize;

		if (inches <= 2.5)
			standardSize = 32.0f;
		else if (inches <= 4.5)
			standardSize = 50.0f;
		else
			standardSize = 90.0f;

		return standardSize * (Constants.dpi / 160);
	}

	public static Color GetCellColor(int _number){
		// Negative numbers use their absolute value, so -5 and 5 both map to index 1.
		return cellColors[Mathf.Abs(_number) % cellColors.Length];
	}

	/// <summary>
	/// Takes 0-255 channel values, while alpha is already 0-1 and passes through unchanged.
	/// </summary>
	public static Color ConvertColor(float r, float g, float b, float a = 1){
		return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a);
	}

	/// <summary>
	/// A positive quantity darkens and a negative one lightens, shifting each channel by that many
	/// 0-255 units and clamping. For example, red 0.5 (127.5) darkened by 30 becomes 97.5/255.
	/// Alpha is kept, and a quantity of zero returns an equal color.
	/// </summary>
	public static Color DarkenColor(Color _color, float _quantity)
	{
		if (_quantity > 0)
		{
			float r = Mathf.Max(0, (_color.r * 255.0f) - _quantity);
			float g = Mathf.Max(0, (_color.g * 255.0f) - _quantity);
			float b = Mathf.Max(0, (_color.b * 255.0f) - _quantity);
			return ConvertColor(r, g, b, _color.a);
			
		}
		else if (_quantity < 0)
		{
			float r = Mathf.Min(255.0f, (_color.r * 255.0f) - _quantity);
			float g = Mathf.Min(255.0f, (_color.g * 255.0f) - _quantity);
			float b = Mathf.Min(255.0f, (_color.b * 255.0f) - _quantity);
			return ConvertColor(r, g, b, _color.a);
		}
		else
		{
			return ConvertColor(_color.r * 255.0f, _color.g * 255.0f, _color.b * 255.0f, _color.a);
		}
	}
}
