using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_grade
{
	/// <summary>
	/// ID
	/// </summary>
	public int iGrade = 0;
	
	/// <summary>
	/// 진화 시간 축소
	/// </summary>
	public int iFusionTimeMin = 0;

	/// <summary>
	/// 각 등급별 촛젬 감소
	/// </summary>
	public int iFusionReduceCost = 0;
	
	/// <summary>
	/// 각 등급별 치료 비용
	/// </summary>
	public int iHealthRecoveryCost = 0;
	
	/// <summary>
	/// 영웅 확률
	/// </summary>
	public float fHeroPer = 0;
}
