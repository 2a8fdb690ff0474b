using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_manage
{	
	/// <summary>
	/// 적 보정치 01
	/// </summary>
	public float fEnemyStatus01 = 0;
	
	/// <summary>
	/// 적 보정치 02
	/// </summary>
	public float fEnemyStatus02 = 0;
	
	/// <summary>
	/// 공격 보정치
	/// </summary>
	public float fAtkBonusRate = 0;
	
	/// <summary>
	/// 캐릭터 추가 공격력 수치
	/// </summary>
	public int iAddAttack = 0;
	
	/// <summary>
	/// 캐릭터 추가 생명력 수치
	/// </summary>
	public int iAddHealth = 0;
	
	/// <summary>
	/// 최대 레벨
	/// </summary>
	public int iMaxLv = 0;
}
