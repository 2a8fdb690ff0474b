using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_questitem
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 아이템 유형
	/// </summary>
	public int iType = 0;
	
	/// <summary>
	/// 희귀도
	/// </summary>
	public int iRare = 0;
	
	/// <summary>
	/// 이미지 파일 이름
	/// </summary>
	public string sResource = string.Empty;
	
	/// <summary>
	/// 한글 이름
	/// </summary>
	public string sNameKor = string.Empty;
	
	/// <summary>
	/// 영문 이름
	/// </summary>
	public string sNameEng = string.Empty;
	
	/// <summary>
	/// 일문 이름
	/// </summary>
	public string sNameJpn = string.Empty;
	
	/// <summary>
	/// 한글 설명
	/// </summary>
	public string sInfoKor = string.Empty;
	
	/// <summary>
	/// 영문 설명
	/// </summary>
	public string sInfoEng = string.Empty;
	
	/// <summary>
	/// 일문 설명
	/// </summary>
	public string sInfoJpn = string.Empty;	
}
