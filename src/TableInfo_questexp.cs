using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_questexp
{
	/// <summary>
	/// 레벨
	/// </summary>
	public int iLevel = 0;
	
	/// <summary>
	/// 필요 EXP
	/// </summary>
	public ulong iExp = 0;
	
	/// <summary>
	/// 타이틀 한글
	/// </summary>
	public string sTitleKor = string.Empty;
	
	/// <summary>
	/// 타이틀 영문
	/// </summary>
	public string sTitleEng = string.Empty;
	
	/// <summary>
	/// 타이틀 일문
	/// </summary>
	public string sTitleJpn = string.Empty;
}
