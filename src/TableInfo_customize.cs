using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_customize
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 카테고리
	/// </summary>
	public int iCategory = 0;
	
	/// <summary>
	/// 카테고리 이름
	/// </summary>
	public string szCategory = string.Empty;

	/// <summary>
	/// 가격 타입
	/// </summary>
	public int iPriceType = 0;
	
	/// <summary>
	/// 젬 가격
	/// </summary>
	public int iPriceGem = 0;
	
	/// <summary>
	/// 모델 ID
	/// </summary>
	public int iModelID = 0;
	
	/// <summary>
	/// 해금 단계
	/// </summary>
	public int iRestrictGrade = 0;
}
