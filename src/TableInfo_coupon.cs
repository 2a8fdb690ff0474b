using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_coupon
{
	/// <summary>
	/// ID
	/// </summary>
	public int IID = 0;
	
	/// <summary>
	/// 쿠폰 타입
	/// </summary>
	public int iCouponType = 0;
	
	/// <summary>
	/// 보상 수치
	/// </summary>
	public int iGive = 0;
	
	/// <summary>
	/// 일련번호
	/// </summary>
	public int iNumber = 0;
	
	/// <summary>
	/// 상세 설명
	/// </summary>
	public string sDesc = string.Empty;
}
