using UnityEngine;

public class ScoreSystem : MonoBehaviour
{
	// 점수.
	public int nScore;

	// 획득했던 점수.
	public int nLastAcquireScore;
	
	
	public int mBlockScore;	// 블록 점수.
	
	// 콤보 시스템 연동.
	public ComboSystem mComboSystem;
	
	// 보너스 시스템 연동.	
	public BonusSystem mBonusSystem;
			
	[HideInInspector] public PlayMakerFSM mPlayMakerFSM;
	
	
	// 초기화.
	void Start()
	{
		mPlayMakerFSM = GetComponent<PlayMakerFSM>();	
		ResetSystem();
	}
	
	/// <summary>
	///  Score 초기화.
	/// </summary>
	void ResetSystem()
	{
		nScore = 0;
        nLastAcquireScore = 0;
		
		if(mPlayMakerFSM != null){
			// The FSM is disabled and then re-enabled so it goes through its disable and enable
			// handling before the zero score is pushed.
			mPlayMakerFSM.enabled = false;
			mPlayMakerFSM.enabled = true;
		}
		
		UpdateScore();
	}
	
	/// <summary>
	///  Score 갱신 제어.
	/// </summary>
	void UpdateScore()
	{
        if (mPlayMakerFSM != null)
        {
			// These variable and event names must match the FSM exactly.
			HutongGames.PlayMaker.FsmInt		FsmScore = mPlayMakerFSM.FsmVariables.GetFsmInt("Score / Score (Int)");
			FsmScore.Value = nScore;
			
			HutongGames.PlayMaker.FsmString		FsmScoreText = mPlayMakerFSM.FsmVariables.GetFsmString("Score / Score (String)");
			FsmScoreText.Value = nScore.ToString();
			mPlayMakerFSM.SendEvent("Score / Update");
        }
	}
	
	/// <summary>
    /// 보너스 계산
    /// </summary>
    /// <returns></returns>
	int AccrueBonusCount()
	{		
		HutongGames.PlayMaker.FsmInt		FsmMatchCount = PlayMakerGlobals.Instance.Variables.FindFsmInt("Data / Match Count");
		// Integer division happens before rounding, so the result is whole. For example, a match
		// count of 8 gives 2.
		return Mathf.RoundToInt(FsmMatchCount.Value / 3);
	}
	
	/// <summary>
	/// 보너스 아이템 획득.
	/// </summary>
	public void AddBonusScore()
	{			
        // With mBlockScore 10 and a bonus count of 2, the bonus is 40.
		nLastAcquireScore = Mathf.RoundToInt(mBlockScore * AccrueBonusCount() * 2);
		
		this.nScore += nLastAcquireScore;
		
		UpdateScore();
	}
	
	/// <summary>
	/// 블록 획득.
	/// </summary>
	public void AddScore()
	{		
		// With mBlockScore 10 and combo 3 this adds 30. A combo of 0 adds nothing.
		nLastAcquireScore = Mathf.RoundToInt(mBlockScore * mComboSystem.nCombo);
		
		this.nScore += nLastAcquireScore;
		
		UpdateScore();
	}
}
