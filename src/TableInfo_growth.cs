using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_growth
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 레벨
	/// </summary>
	public int iLevel = 0;
	
	/// <summary>
	/// 다음 레벨에서 필요한 경험치
	/// </summary>
	public ulong iNeedExp = 0;
	
	/// <summary>
	/// 총 누족 경험치
	/// </summary>
	public ulong iSumExp = 0;
	
	/// <summary>
	/// 다음 레벨에서 필요한 음식 수량
	/// </summary>
	public ulong iNeedCostFood = 0;
	
	/// <summary>
	/// 음식 증가 보너스 수량
	/// </summary>
	public float fFoodBonus = 0;
	
	/// <summary>
	/// 코인 증가 보너스 수량
	/// </summary>
	public float fCoinBonus = 0;
	
	/// <summary>
	/// 체력 증가 보너스 수량
	/// </summary>
	public float fHealthBonus = 0;
	
	/// <summary>
	/// 그루밍시 소모 식량
	/// </summary>
	public ulong iTouchCostFood = 0;
}
