using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_scout
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 1 등급 획득 확률
	/// </summary>
	public float fGrade1Per = 0;
	
	/// <summary>
	/// 2 등급 획득 확률
	/// </summary>
	public float fGrade2Per = 0;
	
	/// <summary>
	/// 3 등급 획득 확률
	/// </summary>
	public float fGrade3Per = 0;
	
	/// <summary>
	/// 4 등급 획득 확률
	/// </summary>
	public float fGrade4Per = 0;
	
	/// <summary>
	/// 5 등급 획득 확률
	/// </summary>
	public float fGrade5Per = 0;
	
	/// <summary>
	/// 1 등급의 스카웃 비용
	/// </summary>
	public int iGrade1Cost = 0;
	
	/// <summary>
	/// 2 등급의 스카웃 비용
	/// </summary>
	public int iGrade2Cost = 0;
	
	/// <summary>
	/// 3 등급의 스카웃 비용
	/// </summary>
	public int iGrade3Cost = 0;
	
	/// <summary>
	/// 4 등급의 스카웃 비용
	/// </summary>
	public int iGrade4Cost = 0;
	
	/// <summary>
	/// 5 등급의 스카웃 비용
	/// </summary>
	public int iGrade5Cost = 0;
	
}
