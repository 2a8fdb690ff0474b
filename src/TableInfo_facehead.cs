using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_facehead
{
	/// <summary>
	/// ID
	/// </summary>
	public int IID = 0;
	
	/// <summary>
	/// 리소스 타입
	/// </summary>
	public int iResourceType = 0;
	
	/// <summary>
	/// 얼굴/머리 구분
	/// </summary>
	public int iType = 0;
		
	/// <summary>
	/// 리소스 이름
	/// </summary>
	public string sResoureName = string.Empty;
	
	/// <summary>
	/// 참조
	/// </summary>
	public int iReference = 0;
}
