using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_model
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 리소스 타입
	/// </summary>
	public int iResourceType = 0;
	
	/// <summary>
	/// 리소스 이름
	/// </summary>
	public string sResourceName = string.Empty;
	
	/// <summary>
	/// 귀를 보여주는지 아닌지
	/// </summary>
	public int iShowEar = 0;
		
	/// <summary>
	/// 컬러
	/// </summary>
	public int iColor = 0;
}
