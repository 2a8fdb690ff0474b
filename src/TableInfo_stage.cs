using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_stage
{
	/// <summary>
	/// ID
	/// </summary>
	public int iIndex = 0;	
	
	/// <summary>
	/// 스테이지 시작시 컷씬
	/// </summary>
	public string sStartCutScene = string.Empty;
	
	/// <summary>
	/// 스테이지 종료 시 컷씬
	/// </summary>
	public string sEndCutScene = string.Empty;

	/// <summary>
	/// 다음 스테이지 오픈 id
	/// </summary>
	public int iOpenNextStageID = 0;	
	
	/// <summary>
	/// 다음 스테이지 오픈 클리어 수
	/// </summary>
	public int iClearCnt = 0;
	
	/// <summary>
	/// 다음 스테이지 오픈 포인트
	/// </summary>
	public int iClearRewardPoint = 0;

	/// <summary>
	/// 스테이지 배경
	/// </summary>
	public string sStageBg = string.Empty;	
}
