using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_cat
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 모델링 ID
	/// </summary>
	public int iModelID = 0;
	
	/// <summary>
	/// 등급
	/// </summary>
	public int iGrade = 0;
	
	/// <summary>
	/// 진화 타입
	/// </summary>
	public int iUpgradeType = 0;
	
	/// <summary>
	/// UpGradeType이 1일 경우 진화할 캣의 ID를 표시
	/// </summary>
	public int iNextLook = 0;

	/// <summary>
	/// 캐릭터 속성
	/// </summary>
	public int iAttribute = 0;	
	
	/// <summary>
	/// 성장 커브 ID (레벨)
	/// </summary>
	public int iGrowthID = 0;
	
	/// <summary>
	/// 음식 생산 력량/시
	/// </summary>
	public long iProduceFoodPerHour = 0;
	
	/// <summary>
	/// 코인 생산량 / 시
	/// </summary>
	public long iProduceCoinPerHour = 0;	
	
	/// <summary>
	/// 최대 헬스
	/// </summary>
	public int iMaxHealth = 0;
	
	/// <summary>
	/// 시간당 사고 발생확율
	/// </summary>
	public float fAccidentModifier = 0.0f;
	
	/// <summary>
	/// 진화할 때 얻어야되는 습득 경험치
	/// </summary>
	public ulong iFusionCost = 0;
	
	/// <summary>
	/// 조합 시 지급 재료 수량
	/// </summary>
	public int iGetMaterialCnt = 0;

	/// <summary>
	/// 종류
	/// </summary>
	public int iKinType = 0;
	
	/// <summary>
	/// 스카웃 후 돌아갈 Slot 타입
	/// </summary>
	public int iReturnType = 0;
	
	/// <summary>
	/// 스카웃 비용 ID
	/// </summary>
	public int iConstentsID = 0;
	
	/// <summary>
	/// 스킬 1
	/// </summary>
	public int iSkill_01 = 0;
	
	/// <summary>
	/// 스킬 2
	/// </summary>
	public int iSkill_02 = 0;
	
	/// <summary>
	/// 영웅타입
	/// </summary>
	public int iHero = 0;
	
	/// <summary>
	/// 능력치 : 식량
	/// </summary>
	public int iStatFood = 0;	
	
	/// <summary>
	/// 능력치 : 코인
	/// </summary>
	public int iStatCoin = 0;	
	
	/// <summary>
	/// 능력치 : 놀이
	/// </summary>
	public int iStatPlay = 0;	
	
}
