using UnityEngine;

public class TimeSystem : MonoBehaviour 
{
	// 숫자로 표시할 시간
	public float    mLifeSpan; // 지속시간
	public float    mMaxLifeSpan; // 최대지속시간.

	// 내부시간 : 경과시간
	private float	fStartTime; // System Start time
    private float	fTime;    
   	public  float   mLeftTime;    
    public  float   fAddTime;
	
	// 메세지 연동 (Hierarchy : Y)
    public GameObject EventReciver;
    /// <summary>
    /// This is the method name passed to SendMessage. DontRequireReceiver means nothing fails when
    /// no receiver exists.
    /// </summary>
    public string eventTimeOver;

	// 액션 스크립트 연동 (Hierarchy : Y)
    private PlayMakerFSM   playMakerFsm;
    
	// 타임바 연동.
	public UISprite		 TimeBar;
	public Vector2		 scale;
			
	float				 timeBarMaxWidth;
	float				 timeBarMaxHeight;
	
	
    void Start()
	{
		if(TimeBar != null){
			// The bar's initial localScale is taken as its full size.
			scale = TimeBar.transform.localScale;
		}
		
		// 플레이메이커 FSM.
		playMakerFsm = GetComponent<PlayMakerFSM>();
		
		ResetSystem();
	}
	
	/// <summary>
	/// 시스템 초기화.
	/// </summary>
	public void ResetSystem()
	{				
		if(playMakerFsm != null) {
			playMakerFsm.enabled = false;
			playMakerFsm.enabled = true;
		}
		
		// fStartTime only feeds HeadRealTime. The countdown itself uses fTime.
		fStartTime = Time.time;
        fTime = 0.0f;
        fAddTime = 0.0f;
		
		enabled = true;
		if(TimeBar != null)
			TimeBar.gameObject.SetActive(true);
		
		NotifyTimeTick();
	}
	
	void Update()
    {
        fTime += Time.deltaTime;

        // The limit is mLifeSpan + fAddTime. fTime sums the scaled deltaTime, so a time scale of 0
        // pauses the countdown.
        if (fTime < (mLifeSpan + fAddTime))
        {
            mLeftTime = ((mLifeSpan + fAddTime) - fTime);
			
            NotifyTimeTick();
            RefreshTimeBar();
        }
       
	    // Time Over!
        else
        {
            mLeftTime = 0;
			
			if(TimeBar != null)
				TimeBar.gameObject.SetActive(false);
			
            NotifyTimeOver();
            // Disabling the component stops Update, so TimeOver is sent once. ResetSystem enables it
            // again.
            this.enabled = false;
        }
	}
	
	/// <summary>
	/// 헤드타임 : 지속시간
	/// 진행된 시간을 구한다.
	/// </summary>
	float HeadRealTime
	{
		get{ return Time.time - fStartTime; }
	}
	
	float HeadTime
	{
		get{ return fTime; }
	}
	
	/// <summary>
	/// 남은 시간을 리턴.
	/// </summary>
	public float LeftTime
	{
		// This is not clamped, so after time over it can be zero or negative while mLeftTime shows
		// 0.
		get{ return (mLifeSpan + fAddTime) - HeadTime; }
	}
	
    void RefreshTimeBar()
    {
      	if(TimeBar != null)
		{
			// The elapsed share of the full width is removed from the bar. With scale.x 200, a
			// limit of 60 and 15 seconds elapsed, the bar is 150 wide.
			float		TimeBarWidth = Mathf.Clamp(HeadTime * scale.x / (mLifeSpan + fAddTime), 0.00001f, scale.x);
      		TimeBar.transform.localScale = new Vector2(scale.x - TimeBarWidth, scale.y);
		}
    }
	
	/// <summary>
	/// 연결된 FSM 스크립트에 Time Over 이벤트를 보낼때.
	/// </summary>
    void NotifyTimeOver()
    {		
		if(EventReciver != null)
			EventReciver.SendMessage(eventTimeOver,  SendMessageOptions.DontRequireReceiver );
		
        // Events reach the FSM only while its active state is "Listener". Ticks sent in any other
        // state are dropped.
        if (playMakerFsm != null && playMakerFsm.ActiveStateName == "Listener")
        {
			UpdateFsmValue();
			playMakerFsm.SendEvent("TimeSystem / TimeOver");
		}
	}
	
	/// <summary>
	/// 연결된 FSM 스크립트에 Time Tick 이벤트를 보낼때.
	/// </summary>
    void NotifyTimeTick() {		
        if (playMakerFsm != null && playMakerFsm.ActiveStateName == "Listener")
		{
			UpdateFsmValue();
			playMakerFsm.SendEvent("TimeSystem / TimeTick");
		}
	}
	
	/// <summary>
	/// 타임 시스템의 모든 Fsm 변수의 값을 업데이트.
	/// </summary>
	void UpdateFsmValue()
	{
        // 시간.
        HutongGames.PlayMaker.FsmFloat FsmHiadTime = playMakerFsm.FsmVariables.GetFsmFloat("Data (Float) / HeadTime");
        if (FsmHiadTime != null)
        {
            FsmHiadTime.Value = this.HeadTime;
        }

        HutongGames.PlayMaker.FsmFloat FsmLeftTime = playMakerFsm.FsmVariables.GetFsmFloat("Data (Float) / LeftTime");
        if (FsmLeftTime != null)
        {
            FsmLeftTime.Value = this.LeftTime;
        }

        // 시간 비율.
        HutongGames.PlayMaker.FsmFloat FsmHiadTimeScalar = playMakerFsm.FsmVariables.GetFsmFloat("Data (Float) / HeadTimeScalar");
        if (FsmHiadTimeScalar != null)
        {            
             // Both ratios divide by mMaxLifeSpan, not the current limit. For example, 30 seconds
             // elapsed with a maximum of 60 gives 0.5.
             FsmHiadTimeScalar.Value = this.HeadTime / this.mMaxLifeSpan;
        }

        HutongGames.PlayMaker.FsmFloat FsmLeftTimeScalar = playMakerFsm.FsmVariables.GetFsmFloat("Data (Float) / LeftTimeScalar");
        if (FsmLeftTimeScalar != null)
        {
            FsmLeftTimeScalar.Value = this.LeftTime / this.mMaxLifeSpan;
        }
        
        // 시간 문자열.
		HutongGames.PlayMaker.FsmString FsmHeadTime = playMakerFsm.FsmVariables.GetFsmString("Data (String) / HeadTime");
        if (FsmHeadTime != null)
		{
            FsmHeadTime.Value = this.HeadTime.ToString();
		}
	}
		
	/// <summary>
	/// 남은시간 리필.
	/// </summary>
    public void AddTime(float addTime)
	{    
		// Left time is capped at mMaxLifeSpan. With a maximum of 60, 50 seconds left and 20 added,
		// only 10 is added. If LeftTime already exceeds the cap, the adjustment is negative and
		// brings it down to the cap.
		if (LeftTime + addTime > mMaxLifeSpan) {
			fAddTime += mMaxLifeSpan - LeftTime;		
		} else {
			fAddTime += addTime;		
		}
	}
}
