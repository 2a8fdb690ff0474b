using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class Tableinfo_score
{
	/// <summary>
	/// 등급
	/// </summary>
	public int iGrade = 0;
	
	/// <summary>
	/// 최소 스테이지
	/// </summary>
	public int iMinStage = 0;
	
	/// <summary>
	/// 최대 스테이지
	/// </summary>
	public int iMaxStage = 0;
	
	/// <summary>
	/// 패턴 01
	/// </summary>
	public int iPattern01 = 0;
	
	/// <summary>
	/// 패턴 02
	/// </summary>
	public int iPattern02 = 0;
	
	/// <summary>
	/// 패턴 03
	/// </summary>
	public int iPattern03 = 0;
	
	/// <summary>
	/// 패턴 04
	/// </summary>
	public int iPattern04 = 0;
	
	/// <summary>
	/// 패턴 05
	/// </summary>
	public int iPattern05 = 0;
}
