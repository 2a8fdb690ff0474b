using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_resource
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;	
	
	/// <summary>
	/// 파일명
	/// </summary>
	public string sFileName = string.Empty;
	
	/// <summary>
	/// 파일 타입
	/// </summary>
	public int iType = 0;
}
