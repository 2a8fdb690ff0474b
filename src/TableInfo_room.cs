using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_room
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 공간 타입
	/// </summary>
	public int iType = 0;
	
	/// <summary>
	/// 레벨
	/// </summary>
	public int iLevel = 0;
	
	/// <summary>
	/// 최대레벨
	/// </summary>
	public int iLevelMax = 0;
	
	/// <summary>
	/// 리소스 ID
	/// </summary>
	public int iResourceID = 0;
	
	/// <summary>
	/// 레벨업 비용
	/// </summary>
	public ulong iUpgradeCost = 0;
	
	/// <summary>
	/// 레벨업 비용 타입
	/// </summary>
	public int iCostType = 0;
	
	/// <summary>
	/// 확장 비용
	/// </summary>
	public ulong iCapacityCost = 0;
	
	/// <summary>
	/// 최대 수용
	/// </summary>
	public ulong iMaxCapacity = 0;
	
	/// <summary>
	/// 확장에 필요한 보석 수량
	/// </summary>
	public int iNeedMaxGem = 0;
	
	/// <summary>
	/// 입장 수용 인원
	/// </summary>
	public int iEntryCapacity = 0;
	
	/// <summary>
	/// 사고 발생 확율
	/// </summary>
	public float fAccidentRate = 0;
	
	/// <summary>
	/// 1분에 얻는 경험치
	/// </summary>
	public ulong iGetExpPerHour = 0;
	
	/// <summary>
	/// 수련 시 필요한 재료
	/// </summary>
	public ulong iUpgradeMaterial = 0;
}
