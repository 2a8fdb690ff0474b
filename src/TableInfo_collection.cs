using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_collection
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;

	/// <summary>
	/// 수집 페이지
	/// </summary>
	public int iPage = 0;

	/// <summary>
	/// 적용 캣 ID
	/// </summary>
	public int iCatID = 0;

	/// <summary>
	/// 리소스 파일
	/// </summary>
	public string sResoureName = string.Empty;
	
	/// <summary>
	/// 권 타입
	/// </summary>
	public int iPriceType = 0;

	/// <summary>
	/// 가격
	/// </summary>	
	public ulong iValue = 0;
			
	/// <summary>
	/// 활성 등급
	/// </summary>
	public int iUnlockGrade = 0;
	
	/// <summary>
	/// 이름 - 영어
	/// </summary>
	public string sCatNameEng = string.Empty;
	
	/// <summary>
	/// 이름 - 한국어
	/// </summary>
	public string sCatNameKor = string.Empty;
	
	/// <summary>
	/// 이름 - 일본어
	/// </summary>
	public string sCatNameJpn = string.Empty;	
}
