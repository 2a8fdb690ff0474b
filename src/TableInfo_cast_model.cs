using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_cast_model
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
	/// 모델 ID
	/// </summary>
	public int iModelID = 0;
	
	/// <summary>
	/// 랜덤 비율
	/// </summary>
	public float fRandomPer = 0;
}
