/*
 * Tracks a combo chain: each Combo call made within comboTime seconds of the previous one adds to
 * the count, and Update ends the chain once that gap is exceeded. If an FSM is attached,
 * BeginCombo, AddCombo and EndCombo each write the count into the "Combo / Count" variable before
 * sending the matching event, so FSM states read the new value.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class ComboSystem : MonoBehaviour {
  public float comboTime = 1.0f;

  public int nCombo;
  private float fLastComboTime;

  public bool bStartCombo;

  private PlayMakerFSM mPlayMakerFSM;

  public float RunTime {
    get { return Time.time - fLastComboTime; }
  }

  void Start() {
    bStartCombo = false;
    nCombo = 0;
    fLastComboTime = Time.time;

    mPlayMakerFSM = GetComponent<PlayMakerFSM>();
  }

  void Update() {
    if(bStartCombo == false) return;

    // Example: with comboTime 1.0 and the last hit at 5.0s, the chain ends on the first frame
    // after 6.0s.
    if(RunTime > comboTime) {
      EndCombo();
    }
  }

  public void Combo() {
    if(bStartCombo) {
      AddCombo();
    }
    else {
      BeginCombo();
    }

  }

  public void BeginCombo() {
    fLastComboTime = Time.time;
    bStartCombo = true;
    nCombo = 1;

    if(mPlayMakerFSM != null) {
      FsmInt mComboCount = mPlayMakerFSM.FsmVariables.GetFsmInt("Combo / Count");
      mComboCount.Value = nCombo;

      mPlayMakerFSM.SendEvent("Combo / Begin");
    }
  }

  private void EndCombo() {
    // The count drops back to 1, not 0, when the chain ends.
    nCombo = 1;
    bStartCombo = false;

    if(mPlayMakerFSM != null) {
      FsmInt mComboCount = mPlayMakerFSM.FsmVariables.GetFsmInt("Combo / Count");
      mComboCount.Value = nCombo;
      
      mPlayMakerFSM.SendEvent("Combo / End");
    }
  }

  private void AddCombo() {
    fLastComboTime = Time.time;
    bStartCombo = true;
    nCombo++;

    if(mPlayMakerFSM != null) {
      FsmInt mComboCount = mPlayMakerFSM.FsmVariables.GetFsmInt("Combo / Count");
      mComboCount.Value = nCombo;
      
      mPlayMakerFSM.SendEvent("Combo / Combo");
    }
  }

  public int GetCombo() {
    return nCombo;
  }
}
