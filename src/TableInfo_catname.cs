using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_catname
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 랜덤 비율
	/// </summary>
	public float fRandomPer = 0;
	
	/// <summary>
	/// 인덱스
	/// </summary>
	public int iIndex = 0;
	
	/// <summary>
	/// 한글 이름
	/// </summary>
	public string sNameKor = string.Empty;
	
	/// <summary>
	/// 영어 이름
	/// </summary>
	public string sNameEng = string.Empty;
	
	/// <summary>
	/// 일본어 이름
	/// </summary>
	public string sNameJpn = string.Empty;
}
