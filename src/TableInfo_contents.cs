using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_contents
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 내용 - 한글
	/// </summary>
	public string sContentsKor = string.Empty;
	
	/// <summary>
	/// 내용 - 영어
	/// </summary>
	public string sContentsEng = string.Empty;
	
	/// <summary>
	/// 내용 - 일본어
	/// </summary>
	public string sContentsJpn = string.Empty;
}
