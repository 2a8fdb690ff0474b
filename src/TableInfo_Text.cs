using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_Text
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 한글 설명
	/// </summary>
	public string Text_Kor = string.Empty;

	/// <summary>
	/// 영문 설명
	/// </summary>
	public string Text_Eng = string.Empty;
	
	/// <summary>
	/// 일본어 설명
	/// </summary>
	public string Text_Jap = string.Empty;
}
