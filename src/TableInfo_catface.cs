using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_catface
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;

	/// <summary>
	/// 얼굴 이름
	/// </summary>
	public string sFaceName = string.Empty;	
}
