/*
 * Inspector-editable list of per-level settings; Serializable lets Unity show and save the Data
 * entries.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
  [System.Serializable]
  public class Data {
    public int level;
    public bool random;
    public TextAsset data;
    public float bonusTime;
  }

  public Data[] levelList = new Data[0];
}
