using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_guide
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 시스템 진행 타입
	/// </summary>
	public int iType = 0;
	
	/// <summary>
	/// 진행 단계
	/// </summary>
	public int iStep = 0;
	
	/// <summary>
	/// 다음 진행단계
	/// </summary>
	public int iNextStep = 0;
	
	/// <summary>
	/// 내용 - 한국어
	/// </summary>
	public string sTutoKor = string.Empty;
	
	/// <summary>
	/// 내용 - 영어
	/// </summary>
	public string sTutoEng = string.Empty;
	
	/// <summary>
	/// 내용 - 일본
	/// </summary>
	public string sTutoJpn = string.Empty;
}
