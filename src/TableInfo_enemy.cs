using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_enemy
{
	/// <summary>
	/// ID
	/// </summary>
	public int iIndex = 0;	
	
	/// <summary>
	/// 리소스
	/// </summary>
	public int iResourceID = 0;
	
	/// <summary>
	/// 공격력
	/// </summary>
	public int iBaseAttack = 0;
	
	/// <summary>
	/// 체력
	/// </summary>
	public int iHealth = 0;
	
	/// <summary>
	/// 공격 확율 01
	/// </summary>
	public float fAttackPer_01 = 0;
	
	/// <summary>
	/// 공격 대기 확율 01
	/// </summary>
	public float fIdlePer_01 = 0;
	
	/// <summary>
	/// 방어 확율 01
	/// </summary>
	public float fDefensePer_01 = 0;
	
	/// <summary>
	/// 공격 딜레이 01
	/// </summary>
	public float fAttackDelayTime_01 = 0;
	
	/// <summary>
	/// 공격 대기 딜레이 01
	/// </summary>
	public float fIdleDelayTime_01 = 0;
	
	/// <summary>
	/// 방어 딜레이 01
	/// </summary>
	public float fDefenseDelayTime_01 = 0;
	
	/// <summary>
	/// 공격 확율 02
	/// </summary>
	public float fAttackPer_02 = 0;
	
	/// <summary>
	/// 공격 대기 확율 02
	/// </summary>
	public float fIdlePer_02 = 0;
	
	/// <summary>
	/// 방어 확율 02
	/// </summary>
	public float fDefensePer_02 = 0;
	
	/// <summary>
	/// 공격 딜레이 02
	/// </summary>
	public float fAttackDelayTime_02 = 0;
	
	/// <summary>
	/// 공격 대기 딜레이 02
	/// </summary>
	public float fIdleDelayTime_02 = 0;
	
	/// <summary>
	/// 방어 딜레이 02
	/// </summary>
	public float fDefenseDelayTime_02 = 0;
	
	/// <summary>
	/// 공격 확율 03
	/// </summary>
	public float fAttackPer_03 = 0;
	
	/// <summary>
	/// 공격 대기 확율 03
	/// </summary>
	public float fIdlePer_03 = 0;
	
	/// <summary>
	/// 방어 확율 03
	/// </summary>
	public float fDefensePer_03 = 0;
	
	/// <summary>
	/// 공격 딜레이 03
	/// </summary>
	public float fAttackDelayTime_03 = 0;
	
	/// <summary>
	/// 공격 대기 딜레이 03
	/// </summary>
	public float fIdleDelayTime_03 = 0;
	
	/// <summary>
	/// 방어 딜레이 03
	/// </summary>
	public float fDefenseDelayTime_03 = 0;
}
