/*
 * Counts bonuses: Reset zeroes the count and AddBonus adds one.
 */
using UnityEngine;

public class BonusSystem : MonoBehaviour {
  public int mBonus;

  public void Reset() {
    mBonus = 0;
  }

  public void AddBonus() {
    mBonus++;
  }

  public int GetBonus() {
    return mBonus;
  }
}
