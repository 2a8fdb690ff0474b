using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_questlist
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 그룹 수
	/// </summary>
	public int iGroupCnt = 0;

	/// <summary>
	/// 선별 확율
	/// </summary>
	public float fRandomPer = 0;

	/// <summary>
	/// 레벨
	/// </summary>
	public int iLevel = 0;

	/// <summary>
	/// 제목
	/// </summary>
	public int iTitle_Text = 0;

	/// <summary>
	/// 종료 텍스트
	/// </summary>
	public int iEnd_Text = 0;

	/// <summary>
	/// 조건 아이러 ID
	/// </summary>
	public int iQuestItem_01 = 0;
	
	/// <summary>
	/// 아이템 1필요 수량
	/// </summary>
	public ulong iCount_01 = 0;
	
	/// <summary>
	/// MissionItem_02
	/// </summary>
	public int iQuestItem_02 = 0;
	
	/// <summary>
	/// 아이템 2필요 수량
	/// </summary>
	public ulong iCount_02 = 0;
	
	/// <summary>
	/// MissionItem_03
	/// </summary>
	public int iQuestItem_03 = 0;
	
	/// <summary>
	/// 아이템 3 필요 수량
	/// </summary>
	public ulong iCount_03 = 0;
	
	/// <summary>
	/// 보상 1
	/// </summary>
	public int iReward_01 = 0;
	
	/// <summary>
	/// 보상 수량 1
	/// </summary>
	public ulong iReward_Count_01 = 0;
	
	/// <summary>
	/// 보상 2
	/// </summary>
	public int iReward_02 = 0;
	
	/// <summary>
	/// 보상 수량 2
	/// </summary>
	public ulong iReward_Count_02 = 0;
	
	/// <summary>
	/// 보상 3
	/// </summary>
	public int iReward_03 = 0;
	
	/// <summary>
	/// 보상 수량 3
	/// </summary>
	public ulong iReward_Count_03 = 0;

	/// <summary>
	/// 즉시 해결비
	/// </summary>
	public int iInstanCost = 0;

	/// <summary>
	/// 경험치
	/// </summary>
	public ulong iHonorExp = 0;

	/// <summary>
	/// 종료 시간
	/// </summary>
	public int iEndTimeSec = 0;
		
	/// <summary>
	/// 리소스명
	/// </summary>
	public string sResource = string.Empty;
	
	/// <summary>
	/// 한글
	/// </summary>
	public string sNameKor = string.Empty;
	
	/// <summary>
	/// 영문
	/// </summary>
	public string sNameEng = string.Empty;
	
	/// <summary>
	/// 일본어
	/// </summary>
	public string sNameJpn = string.Empty;
}
