using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_contest
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 레벨
	/// </summary>
	public int iScoreLevel = 0;
	
	/// <summary>
	/// 목표 성적
	/// </summary>
	public ulong iRequireScore = 0;
}
