using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_color
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// Red Base Light
	/// </summary>
	public int iRedLightBase = 0;
	
	/// <summary>
	/// Green Base Light
	/// </summary>
	public int iGreenLightBase = 0;
	
	/// <summary>
	/// Blue Base Light
	/// </summary>
	public int iBlueLightBase = 0;
	
	/// <summary>
	/// Red Pattern Light
	/// </summary>
	public int iRedLightPattern = 0;
	
	/// <summary>
	/// Green Pattern Light
	/// </summary>
	public int iGreenLightPattern = 0;

	/// <summary>
	/// Blue Pattern Light
	/// </summary>
	public int iBlueLightPattern = 0;
}
