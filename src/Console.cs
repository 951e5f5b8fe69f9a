/*
 * Debug launcher: a text field picks the level, which is stored zero-based and clamped to 0..99 in
 * the PlayMaker global "GameInfo / Current Level", and Play loads LoadingScene.
 */
using UnityEngine;

public class Console : MonoBehaviour {
  string mLevelString = string.Empty;

  private Rect GetGUIPosition(int column, int row) {
    int maxColumn = 3;
    int maxRow = 6;
    column = Mathf.Clamp(column, 0, maxColumn - 1);
    row = Mathf.Clamp(row, 0, maxRow - 1);

    float fTopBarHeight = 40f + 10f;
    float fPadding = 10f;

    float x = 0.0f;
    float y = 0.0f;

    // Screen.width / maxColumn is integer division. Example on a 900x650 screen: cells are 300 by
    // 100, and column 1, row 2 gives a 280x80 rect at (310, 260).
    float nWidth = Screen.width  / maxColumn;
    float nHeight = (Screen.height - fTopBarHeight) / maxRow;

    x =  (nWidth * column) + fPadding;
    y =  fTopBarHeight + (nHeight * row) + fPadding;

    return new Rect(x, y, nWidth - (fPadding*2), nHeight - (fPadding*2));
  }

  void OnGUI() {
    mLevelString = GUI.TextField(new Rect(10, 10, 200, 20), mLevelString, 25);
    HutongGames.PlayMaker.FsmInt mLevel = PlayMakerGlobals.Instance.Variables.FindFsmInt("GameInfo / Current Level");
    if(mLevel != null) {
      if(mLevelString == string.Empty) mLevelString = "1";
      int nLevel;
      if(int.TryParse(mLevelString, out nLevel))
        mLevel.Value = Mathf.Clamp(nLevel - 1, 0, 99);
    }

    if(GUI.Button(new Rect(220, 10, 100, 20), "Play")) {
      Application.LoadLevel("LoadingScene");
    }
  }
}
