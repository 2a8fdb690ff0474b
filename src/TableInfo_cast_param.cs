using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_cast_param
{
	/// <summary>
	/// 연결된 캐스팅 ID
	/// </summary>
	public int iCastID = 0;
	
	/// <summary>
	/// 캐스팅 그룹
	/// </summary>
	public int iGroupCnt = 0;
		
	/// <summary>
	/// Param ID
	/// </summary>
	public int iParamID = 0;
	
	/// <summary>
	/// 랜덤 비율
	/// </summary>
	public float fRandomPer = 0;
}
