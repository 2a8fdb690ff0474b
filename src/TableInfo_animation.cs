using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_animation
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 애니 이름
	/// </summary>
	public string sAniName = string.Empty;
	
	/// <summary>
	/// 표정 이름
	/// </summary>
	public string sEmotionName = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_01 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_02 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_03 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_04 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_05 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_06 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_07 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_08 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_09 = string.Empty;
	
	/// <summary>
	/// 더미 이름
	/// </summary>
	public string sDummy_Name_10 = string.Empty;
}
