/*
 * Time helpers built on the device clock and Unity time. CTimePoint regains one point every
 * m_TimePoint_time seconds up to a cap: SetTimePoint restores saved state and credits points
 * earned meanwhile, UpdateTimePoint adds one as each deadline passes, and the string methods show
 * time left. CTimeState counts down to a goal, OperationTime is a stopwatch, and CGameTime is a
 * persistent singleton with Unity-time delays and ten rate-limit slots. All date strings use
 * yyyy-MM-dd HH:mm:ss in the invariant culture.
 */
using UnityEngine;
using System;
using System.Text;				// StringBuilder 选择
using System.Globalization;

#region CTimePoint - Application 촬桿1 솥旒菱땡젼鑒
public class CTimePoint
{    

    public static string datePatt = "yyyy-MM-dd HH:mm:ss";

    private int m_TimePoint_cur;                                                  // 瘻품畿퍅
    /// <summary>
    /// Seconds per regained point; must be positive, since SetTimePoint divides by it.
    /// </summary>
    private int m_TimePoint_time = 10;                                            // 첼몸顆寧뙤司岬珂쇌
    private int m_TimePoint_max = 2;                                              // 27빈
    private DateTime m_timepoint_lasttime = DateTime.Now;                         // 離빈뫄聯珂쇌
    /// <summary>
    /// Moment the next point is due; the remaining-time strings count down to it.
    /// </summary>
    private DateTime m_timepoint_addtime = DateTime.Now;                          // 瓊쳔珂쇌
    
    


#region CTimePoint - Constructor
									// 퍅뭐芚珂쇌櫓맨성離빈뫄聯珂쇌
    public CTimePoint()
    {

    }
                                    
#endregion

#region CTimePoint - Get/Set

    public int GetPoint_cur()
    {
        return m_TimePoint_cur;
    }
    public void SetPoint_cur(int _value)
    {
        m_TimePoint_cur = _value;
    }
    public int GetPoint_max()
    {
        return m_TimePoint_max;
    }
    public void SetPoint_max(int _value)
    {
        m_TimePoint_max = _value;
    }
    public void SetTimePoint_time(int _value)
    {
        m_TimePoint_time = _value;
    }
    public DateTime Get_lasttime()
    {
        return m_timepoint_lasttime;
    }
    public DateTime Get_addtime()
    {
        return m_timepoint_addtime;
    }

#endregion

#region CTimePoint - External Function

    public void SetTimePoint(int _timepoint_time, int _timepoint_cur, int _timepoint_max, string _lasttime)
        {
        // 離빈뫄契맏륜눔쟁꼇긴令 string
        m_TimePoint_time = _timepoint_time;
        m_TimePoint_cur = _timepoint_cur;           // '퍅뭐頓貢쭹' serverDate써監珂쇌혤돨離빈뫄포
        m_TimePoint_max = _timepoint_max;
        // ParseExact throws FormatException unless the string matches datePatt exactly. The
        // invariant culture keeps ':' and the Gregorian calendar whatever the device's culture.
        m_timepoint_lasttime = DateTime.ParseExact(_lasttime, datePatt, CultureInfo.InvariantCulture);

        TimeSpan spanTime = DateTime.Now - m_timepoint_lasttime;
        // With a 10 s interval and lasttime 25 s ago, 2 points are earned, 5 s of the current
        // interval has passed, and the next point is due 5 s from now.
        int different_sec = (int)((spanTime).TotalSeconds / m_TimePoint_time);              // 꼇족離빈돨樞路珂쇌
        int mod_sec = (int)((spanTime).TotalSeconds - different_sec * m_TimePoint_time);
        int dif_remain_time = m_TimePoint_time - mod_sec;                                   // 頓契돕寧몸珂쇌돨珂쇌쇌

        m_timepoint_addtime = System.DateTime.Now.AddSeconds(dif_remain_time);		        // server珂쇌쇌속՝

        // Counts from the passed value and is capped, so a value already above max is pulled down
        // to max.
        m_TimePoint_cur = _timepoint_cur + different_sec;
        if (m_TimePoint_cur > m_TimePoint_max)
        {
            m_TimePoint_cur = m_TimePoint_max;
        }
	}
    /// <summary>
    /// Restores both timestamps as saved without crediting elapsed intervals; overdue points arrive
    /// through UpdateTimePoint, one per call.
    /// </summary>
    public void SetTimePoint_client(int _timepoint_time, int _timepoint_cur, int _timepoint_max, string _lasttime, string _addtime)
    {
        // 離빈뫄契맏륜눔쟁꼇긴令 string
        m_TimePoint_time = _timepoint_time;
        m_TimePoint_cur = _timepoint_cur;           // '퍅뭐頓貢쭹' serverDate써監珂쇌혤돨離빈뫄포
        m_TimePoint_max = _timepoint_max;
        m_timepoint_lasttime = DateTime.ParseExact(_lasttime, datePatt, CultureInfo.InvariantCulture);
        m_timepoint_addtime = DateTime.ParseExact(_addtime, datePatt, CultureInfo.InvariantCulture);
    }


	/// UpdateTimePoint
	public void UpdateTimePoint()
	{
        // One point per call at most, and the next deadline counts from now, not from the missed
        // one, so a long gap between calls yields a single point.
        if((m_timepoint_addtime - DateTime.Now).TotalSeconds <= 0)
        {
            m_timepoint_addtime = System.DateTime.Now.AddSeconds(m_TimePoint_time);     // server珂쇌쇌속՝
            if (m_TimePoint_cur < m_TimePoint_max)
                m_TimePoint_cur++;
        }
    }
    
	/// GetString_remain_time
    public string GetString_remain_time()
    {
        string out_string = string.Empty;
        if (m_TimePoint_cur >= m_TimePoint_max)
            return out_string;

        System.TimeSpan spanTime = m_timepoint_addtime - System.DateTime.Now;
        // Only the Minutes and Seconds parts print, so 1 h 5 min left shows as 05:00.
        out_string = string.Format("{0:00}:{1:00}", spanTime.Minutes, spanTime.Seconds);    //24珂 1鴉 - {1:00}
        return out_string;
    }

	/// GetString_remain_time_hour
	/// - 珂쇌몸압鬧痰岬珂
    public string GetString_remain_time_hour()
    {
        string out_string = string.Empty;
        if (m_TimePoint_cur >= m_TimePoint_max)
            return out_string;

        System.TimeSpan spanTime = m_timepoint_addtime - System.DateTime.Now;
        out_string = string.Format("{0:00}:{1:00}:{2:00}", spanTime.Hours ,spanTime.Minutes, spanTime.Seconds);    //24珂 1鴉 - {1:00}
        return out_string;
    }

	/// GetString_remain_time_fullcharge
    private string GetString_remain_time_fullcharge()
    {
        string out_string = string.Empty;

        int remain_time = 0;
        // Points still missing after the one already timed: with max 5, cur 2 and a 600 s interval
        // this is 2, adding 1200 s to the next deadline.
        int sub_pt = m_TimePoint_max - m_TimePoint_cur - 1;
        if(sub_pt > 0)
            remain_time = m_TimePoint_time * sub_pt;
        System.TimeSpan spanTime = m_timepoint_addtime.AddSeconds(remain_time) - System.DateTime.Now;
        out_string = string.Format("{0:00}:{1:00}", spanTime.Minutes, spanTime.Seconds);    //24珂 1鴉 - {1:00}
        return out_string;
    }

                                        
#endregion

}
#endregion

#region CTimeState - night, day 榴檄빈痰돨珂쇌
public class CTimeState
{
    public static string datePatt = "yyyy-MM-dd HH:mm:ss";

#region CTimeState - Constructor
									// 퍅뭐芚珂쇌櫓맨성離빈뫄聯珂쇌
    public CTimeState()
    {

    }
                                    
#endregion

#region CTimeState - Get/Set

    private DateTime m_time_start;	// 賈痰珂쇌 - '貫零눔쌘'휑퍅
    private DateTime m_time_goal;                           // 코닸릴珂쇌 - '瘻쫠'휑퍅

#endregion

#region CTimeState - External Function

    /// 눼쉔珂쇌
    /// 殮쌈: 뙤監
    public string CreateTime(double _sec)
    {
        m_time_start = System.DateTime.Now;
        // Starts a countdown of _sec seconds and returns the start time as a pattern string.
        m_time_goal = System.DateTime.Now.AddSeconds(_sec);
        string out_string = System.DateTime.Now.ToString(CTimeState.datePatt, CultureInfo.InvariantCulture);
        return out_string;                                                  // '퍅뭐돔놔'
	}

    public string GetString_remain_time()
    {
        string out_string = string.Empty;

        System.TimeSpan spanTime = m_time_goal - System.DateTime.Now;
        if (spanTime.TotalSeconds < 1d)
        {
            out_string = "00:00:00";
            return out_string;
        }
        // Under a day prints hours, minutes and seconds; 3725 s left gives 01:02:05.
        if (spanTime.TotalDays < 1d)
        {
            out_string = string.Format("{0:00}:{1:00}:{2:00}", spanTime.Hours, spanTime.Minutes, spanTime.Seconds);    //24珂 1鴉 - {1:00}
            return out_string;
        }
        if (spanTime.TotalDays < 2d)
        {
            return out_string;
        }
        if (spanTime.TotalDays < 3d)
        {
            return out_string;
        }
        if (spanTime.TotalDays < 4d)
        {
            return out_string;
        }
        if (spanTime.TotalDays < 5d)
        {
            return out_string;
        }
        if (spanTime.TotalDays < 6d)
        {
            return out_string;
        }
        if (spanTime.TotalDays < 7d)
        {
            return out_string;
        }
        return out_string;
    }

    /// Update_state
    public void Update_state()
    {
        System.TimeSpan spanTime = m_time_goal - System.DateTime.Now;
        // Fires only when called within the second after the goal, moving the goal 10 minutes
        // ahead; a call outside that window leaves it unchanged.
        if ((spanTime).TotalSeconds >= -1 && (spanTime).TotalSeconds <= 0)
        {
            m_time_goal = System.DateTime.Now.AddMinutes(10);
        }
    }

#endregion

}
#endregion

/// <summary>
/// 賈痰珂쇌姥
/// </summary>
public class OperationTime {
    public DateTime dTime;
    public int Param1;
    public int Param2;
    public OperationTime() { }
    public void TimeSet() {
        dTime = DateTime.Now;
        Param1 = 0;
        Param2 = 0;
    }

    /// <summary>
    /// Wall-clock seconds since TimeSet, with fractions; before TimeSet, dTime is
    /// DateTime.MinValue.
    /// </summary>
    public double GetTime() {
        TimeSpan time = DateTime.Now - dTime;
        return time.TotalSeconds;
    }
}


/// <summary>
/// 뎠품綾목駕돨珂쇌
/// 
/// 매돨겉寧몸claas뗍롸痰돨뵀鱗품써監돨뻘景谿쐤변鑒
/// :private float fTimeGlobal;
/// </summary>
public class CGameTime : MonoBehaviour
{
	// 횅땍
	private static CGameTime s_instance;
	
	
    public static string datePatt = "yyyy-MM-dd HH:mm:ss";
	private float fTimeOver;
	/// <summary>
	/// Static so the array initializer can use it; valid UIDs are 0 to 9, and others throw
	/// IndexOutOfRangeException.
	/// </summary>
	private static int iTimeStamp_max = 10;
	private float[] fTimeStamp = new float[iTimeStamp_max];


	#region CGameTime - Get/Set 	// 2013.12.6 


	/// <summary>
	/// 횅땍Get
	/// </summary>
	public static CGameTime Instance
	{
		get
		{
			// 횅땍닸뇨
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(CGameTime)) as CGameTime;
			}
			// kGM횅땍
			return s_instance;
		}
	}

	#endregion
	
	#region CGameTime - Unity Function
	
	/// <summary>
	/// 珂속(꼬닸뇨눼쉔횅땍??)
	/// </summary>
	private void Awake()
	{
		if (s_instance != null && s_instance != this)
		{
			Debug.LogError("Cannot have two instances of CGameTime.");
			return;
		}
		s_instance = this;
		
		// Every slot starts at the current time, so each IsTimeStamp first waits its full delay.
		for(int i=0; i<iTimeStamp_max; i++)
		{
			ResetTimeStamp(i);
		}
		

		DontDestroyOnLoad(this);
	}
	
	private void Start()
	{

	}

	#endregion	
	
	#region CGameTime - External Function		// 2013.12.6 헌옘넋埼닒榴檄

	/// <summary>
	/// ResetTimeOver
	/// 珂쇌끝쒼
	/// 轟賈痰珂쇌繫돛鞫刻꼇젯쌈눼쉔宙접뙤，賈痰珂쇌繫돛괏邱왕
	/// </summary>
	public void ResetTimeOver()
	{
		fTimeOver = Time.time;
	}

	/// <summary>
	/// 찐룀珂쇌
	/// </summary>
	/// <returns>
	/// 둔珂왼뚬 塡true
	/// </returns>
	public bool IsTimeOver(float fDelayTime)
	{
		// Time.time follows Time.timeScale, so a timeScale of 0 also stops these delays.
		if (Time.time > fTimeOver + fDelayTime)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// ResetTimeStamp 珂쇌近
	/// </summary>
	/// <param name='UID'>
	/// UID - TSType
	/// </param>
	public void ResetTimeStamp(int UID)
	{
		fTimeStamp[UID] = Time.time;	
	}	
	/// <summary>
	/// 찐룀珂쇌
	/// </summary>
	/// <param name='UID'>
	/// UID;TSType
	/// </param>
	/// <param name='fTime'>
	/// F time.
	/// </param>
	public bool IsTimeStamp(int UID, float fTime)
	{
		// With fTime 2 and a stamp at 10.0, a call at 11.5 fails; one at 12.1 succeeds and
		// restamps, giving at most one success per interval per slot.
		if (Time.time > fTimeStamp[UID] + fTime)
		{
			fTimeStamp[UID] = Time.time;	// 혤돨珂寢눼離빈굶뒈近
			return true;
		}
		return false;
	}
	
	#endregion

    #region CGameTime - Extern Function
    /// <summary>
    /// 뻣품寧濾뚤蹶寧땍鞏륜눔돨寧땍뒈렘
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/>
    /// </returns>
    public string GetNowTime()
    {
        // Whole seconds only, so milliseconds are lost when the string is parsed back.
        return System.DateTime.Now.ToString(datePatt, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// DateTime 瘻뻣鞏륜눔鞫刻
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/>
    /// </returns>
    public string DateToString(System.DateTime _date)
    {
        return _date.ToString(datePatt, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 鞏륜눔瘻뻣DateTime
    /// </summary>
    /// <param name="_string">
    /// A <see cref="System.String"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.DateTime"/>
    /// </returns>
    public System.DateTime StringToDate(string _string)
    {
        return System.DateTime.ParseExact(_string, datePatt, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 뻣품돨죄秊珂쇌寧땍瘻뻣沂젯覩痰돨頓코닸鞏륜눔お칵쓱깊
    /// </summary>
    /// <param name="_time_goal">
    /// A <see cref="System.DateTime"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.String"/>
    /// </returns>
    public string GetRemainTime(System.DateTime _time_goal)
    {
        string out_string = string.Empty;

        System.TimeSpan spanTime = _time_goal - System.DateTime.Now;
        return out_string;
    }
    #endregion 
}
