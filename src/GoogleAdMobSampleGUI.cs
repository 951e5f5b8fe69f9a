/*
 * Draws a test panel of IMGUI buttons that call the ad binding, placing each button on a grid cell
 * computed by GetButtonPosition.
 */
using UnityEngine;

public class GoogleAdMobSampleGUI : MonoBehaviour {
    
    // Translates from row/column to an actual rectangle on the screen to draw a nice layout (i.e. laying out our samples onscreen)
    private Rect GetButtonPosition(int column, int row) {
		int numColumns = 3;
		int numRows = 6;
		
        // Out-of-range indices snap to the nearest edge cell rather than falling off screen.
        column = Mathf.Clamp(column, 0, numColumns - 1);
        row = Mathf.Clamp(row, 0, numRows - 1);
		
		// Defines an area of 50 pixels on top
		float paddingTop = 50.0f;
		float buttonPadding = 10.0f;

        float x = 0;
        float y = 0;

		// Integer division: a 1000-pixel-wide screen gives 333 pixels per column.
		float width = Screen.width / numColumns;
		float height = (Screen.height - paddingTop) / numRows;
        
		x = width * column + buttonPadding;
        y = paddingTop + height * row + buttonPadding;
        
        // Example on a 900x650 screen: each cell is 300x100, so column 1, row 2 gives x=310,
        // y=50+200+10=260 and a 280x80 button.
        return new Rect(x, y, width - (buttonPadding * 2), height - (buttonPadding * 2));
    }
    
    /// <summary>
    /// Unity calls OnGUI several times per frame; GUI.Button returns true only on the event where
    /// the click completes, so each binding call fires once per click.
    /// </summary>
    void OnGUI() {
		GUI.Label(new Rect(10, Screen.height - 30 , Screen.width / 2f , 30) , "Sample Games");
		
		if (GUI.Button(GetButtonPosition(0, 0), "Ad Request")) {
			GoogleAdMobBinding.AdRequest();
		}

		if (GUI.Button(GetButtonPosition(1, 0), "Test Ad Request")) {
			GoogleAdMobBinding.TestAdRequest();
		}
        
		if (GUI.Button(GetButtonPosition(0, 1), "EnableAds")) {
			GoogleAdMobBinding.EnableAds();
		}
        
		if (GUI.Button(GetButtonPosition(1, 1), "DisableAds")) {
			GoogleAdMobBinding.DisableAds();
		}
        
		if (GUI.Button(GetButtonPosition(0, 2), "Top & Left")) {
			// 48 | 3 gives 51, the top-left combination.
			GoogleAdMobBinding.Position(GoogleAdMobBinding.GRAVITY_TOP | GoogleAdMobBinding.GRAVITY_LEFT);
		}
        
		if (GUI.Button(GetButtonPosition(1, 2), "Top & Center")) {
			GoogleAdMobBinding.Position(GoogleAdMobBinding.GRAVITY_DEFAULT);
		}
        
		if (GUI.Button(GetButtonPosition(2, 2), "Top & Right")) {
			GoogleAdMobBinding.Position(GoogleAdMobBinding.GRAVITY_TOP | GoogleAdMobBinding.GRAVITY_RIGHT);
		}
        
		if (GUI.Button(GetButtonPosition(0, 3), "Bottom & Left")) {
			GoogleAdMobBinding.Position(GoogleAdMobBinding.GRAVITY_BOTTOM | GoogleAdMobBinding.GRAVITY_LEFT);
		}
        
		if (GUI.Button(GetButtonPosition(1, 3), "Bottom & Center")) {
			// 80 | 1 gives 81, the bottom-centre combination.
			GoogleAdMobBinding.Position(GoogleAdMobBinding.GRAVITY_BOTTOM | GoogleAdMobBinding.GRAVITY_CENTER_HORIZONTAL);
		}

		if (GUI.Button(GetButtonPosition(2, 3), "Bottom & Right")) {
			GoogleAdMobBinding.Position(GoogleAdMobBinding.GRAVITY_BOTTOM | GoogleAdMobBinding.GRAVITY_RIGHT);
		}
    }
}
