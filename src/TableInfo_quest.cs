using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_quest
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
	public float fSelectPer = 0;
	
	/// <summary>
	/// 희귀도
	/// </summary>
	public int iMissionRarity = 0;
	
	/// <summary>
	/// 질 1성
	/// </summary>
	public int iMissionQuality_01 = 0;
	
	/// <summary>
	/// 질 2성
	/// </summary>
	public int iMissionQuality_02 = 0;
	
	/// <summary>
	/// 질 3성
	/// </summary>
	public int iMissionQuality_03 = 0;

	/// <summary>
	/// 질 아이템 ID
	/// </summary>
	public int iItemID = 0;

	/// <summary>
	/// 질 1성 보상
	/// </summary>
	public int iOneStarReward = 0;

	/// <summary>
	/// 질 2성 보상
	/// </summary>
	public int iTwoStarReward = 0;

	/// <summary>
	/// 질 3성 보상
	/// </summary>
	public int iThreeStarReward = 0;
	
	/// <summary>
	/// 텍스트 - 한글
	/// </summary>
	public string sQuestTextKor = string.Empty;
	
	/// <summary>
	/// 텍스트 - 영어
	/// </summary>
	public string sQuestTextEng = string.Empty;
	
	/// <summary>
	/// 텍스트 - 일본어
	/// </summary>
	public string sQuestTextJpn = string.Empty;
}
