using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_tutorial
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 씬
	/// </summary>
	public int iScene = 0;
	
	/// <summary>
	/// 튜토리얼 단계
	/// </summary>
	public int iStep = 0;
	
	/// <summary>
	/// 다음 튜토리얼 단계
	/// </summary>
	public int iNextStep = 0;
	
	/// <summary>
	/// 파일명 - 한글
	/// </summary>
	public string sTutorialFileKor = string.Empty;
	
	/// <summary>
	/// 파일명 - 영어
	/// </summary>
	public string sTutorialFileEng = string.Empty;
	
	/// <summary>
	/// 파일명 - 일본어
	/// </summary>
	public string sTutorialFileJpn = string.Empty;
	
	/// <summary>
	/// 프리팹
	/// </summary>
	public string sPrefab = string.Empty;
}
