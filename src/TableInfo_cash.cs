using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_cash
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;

	/// <summary>
	/// 통화 종류
	/// </summary>
	public int iCurrencyType = 0;

	/// <summary>
	/// 교환 가치
	/// </summary>
	public int iExchange = 0;

	/// <summary>
	/// 추가젬
	/// </summary>
	public int iGiveGem = 0;
	
	/// <summary>
	/// 상품 ID
	/// </summary>
	public string sPID = string.Empty;
	
	/// <summary>
	/// 통화명칭 프리픽스
	/// </summary>
	public string sCurrency = string.Empty;

	/// <summary>
	/// 상품 가격
	/// </summary>	
	public float fProductPrice = 0;
}
