using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_cast
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 나타날 모델/파라미터 그룹의 갯수
	/// </summary>
	public int iNumberCnt = 0;
	
	/// <summary>
	/// 캐스틱 타입 (1-광고)
	/// </summary>
	public int iCastType = 0;
	
	/// <summary>
	/// 참조 고양이 ID
	/// </summary>
	public int iCatID = 0;
	
	/// <summary>
	/// 스카웃 가격
	/// </summary>
	public int iScoutCost = 0;
}
