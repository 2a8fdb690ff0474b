using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_system
{
	/// <summary>
	/// 시간당 헬스 감소량
	/// </summary>
	public int iHealthSpendPerHour = 0;
	
	/// <summary>
	/// 터치시 사고 발생 확율
	/// </summary>
	public float fTouchAccident = 0;
	
	/// <summary>
	/// 스카웃 쿨타임
	/// </summary>
	public int iScoutCoolTime = 0;
	
	/// <summary>
	/// 슬롯 추가 수량
	/// </summary>
	public int iAddSlotCnt = 0;
	
	/// <summary>
	/// 슬록 추가 비용
	/// </summary>
	public int iAddCostGem = 0;

	/// <summary>
	/// 시간당 헬스 치료 수량 (숙소)
	/// </summary>
	public int iHealthRecoveryPerHour = 0;

	/// <summary>
	/// 놀이(그루밍, 광고보기) 쿨타임
	/// </summary>
	public int iPlayCoolTimeMin = 0;
	
	/// <summary>
	/// 연속 터치 확율
	/// </summary>
	public float fContinueTouchPer = 0;
	
	/// <summary>
	/// 그루밍 걸리는 시간
	/// </summary>
	public int iTouchTime = 0;
	
	/// <summary>
	/// 그루밍 보너스 획득 수량
	/// </summary>
	public float fTouchGetBonus = 0;
	
	/// <summary>
	/// 그루밍 실패시 쿨타임
	/// </summary>
	public float fTouchFailCoolTimeSec = 0;
	
	/// <summary>
	/// 터치 실패시 유지되는 백분율
	/// </summary>
	public float fFailResult = 0;
	
	/// <summary>
	/// 사고 발생 시 고장 상태 지속 시간
	/// </summary>
	public float fAccidentCoolTimeMin = 0;
	
	/// <summary>
	/// 그루밍시 경험치 보너스 비율
	/// </summary>
	public float fTouchBonusExpPer = 0;
	
	/// <summary>
	/// 그루밍 시 치료회복 력량
	/// </summary>
	public float fTouchBonusHealth = 0;
	
	/// <summary>
	/// 슬롯 밖 짝짓기 보너스검물량 비율
	/// </summary>
	public float fCoupleProductionBonus = 0;
	
	/// <summary>
	/// 슬롯 밖 짝짓기 보너스 경험치 비율
	/// </summary>
	public float fCoupleBonusExp = 0;
	
	/// <summary>
	/// 산포시 체력 감소률
	/// </summary>
	public float fConsumeHealthReduction = 0;
	
	/// <summary>
	/// 시간당 식량소모 감소
	/// </summary>
	public float fConsumeFoodReduction = 0;
	
	/// <summary>
	/// 초기 식량요소 수량
	/// </summary>
	public int iInitFood = 0;
	
	/// <summary>
	/// 초기 코인 수량
	/// </summary>
	public int iInitCoin = 0;
	
	/// <summary>
	/// 초기 젬 수량
	/// </summary>
	public int iInitGem = 0;
	
	/// <summary>
	/// 기본 캣 수량
	/// </summary>
	public int iInitCatCount = 0;
	
	/// <summary>
	/// 퀘스트 조건을 충족는 0Star 품질의 퀘스트 레시피 조각
	/// </summary>
	public int iInitMaterial_01 = 0;
	
	/// <summary>
	/// 퀘스트 조건을 충족는 1Star 폼질의 퀘스트 레시피 조각
	/// </summary>
	public int iInitMaterial_02 = 0;
	
	/// <summary>
	/// 퀘스트 조건을 충족는 2Star 품질의 퀘스트 레시피 조각
	/// </summary>
	public int iInitMaterial_03 = 0;
	
	/// <summary>
	/// 캐릭터 초기 최대 보유 수
	/// </summary>
	public int iInitMaxCatCount = 0;
	
	/// <summary>
	/// 1일 최대 이벤트 발생 수
	/// </summary>
	public int iDailyEventCnt = 0;
	
	
	
	/// <summary>
	/// 일일 이벤트 리치 비용
	/// </summary>
	public int iEventRefreshGem = 0;
	
	/// <summary>
	/// 캣토리 컨테스트 몇시간마다 업데이트인가
	/// </summary>
	public int iContestTime = 0;
	
	/// <summary>
	/// 최소 보정 시간
	/// </summary>
	public float fMinChangeTime = 0;

	/// <summary>
	/// 최대 보정 시간
	/// </summary>
	public float fMaxChangeTime = 0;
	
	/// <summary>
	/// 피버 발생확률
	/// </summary>
	public float fFeverPer = 0;
	
	/// <summary>
	/// 피버 지속 시간
	/// </summary>
	public float fFeverTime = 0;	
	
	
}
