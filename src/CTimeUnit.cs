using System;

/// <summary>
/// Countdown to an end time (love room, cafe rest). Before CreateTime it has already run out.
/// </summary>
public class CTimeUnit
{
	private DateTime m_time_goal = DateTime.Now;

	public void CreateTime(int _sec)
	{
		m_time_goal = DateTime.Now.AddSeconds(_sec);
	}

	// _time is a DateTime.ToString() of the end time, as the cats keep it.
	public void CreateTime_To_String(string _time)
	{
		if (string.IsNullOrEmpty(_time))
		{
			m_time_goal = DateTime.Now;
			return;
		}
		m_time_goal = Convert.ToDateTime(_time);
	}

	// Whole seconds left, 0 when done.
	public int GetRemainTime()
	{
		TimeSpan spanTime = m_time_goal - DateTime.Now;
		if (spanTime.TotalSeconds <= 0d)
		{
			return 0;
		}
		return (int)spanTime.TotalSeconds;
	}

	public string GetString_remain_time()
	{
		TimeSpan spanTime = m_time_goal - DateTime.Now;
		if (spanTime.TotalSeconds < 1d)
		{
			return "00:00:00";
		}
		return string.Format("{0:00}:{1:00}:{2:00}", (int)spanTime.TotalHours, spanTime.Minutes, spanTime.Seconds);
	}
}
