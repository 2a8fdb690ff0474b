using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_adgem
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;

	/// <summary>
	/// 이벤트 타입
	/// </summary>
	public int iEventType = 0;

	/// <summary>
	/// 통합 확률
	/// </summary>
	public float fSelectPer = 0;

	/// <summary>
	/// 진행 시간 완료
	/// </summary>
	public int iNeedCoolTimeMin = 0;

	/// <summary>
	/// 보상 젬 수
	/// </summary>
	public int iPayValue = 0;
}
