using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_sound
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;

	/// <summary>
	/// 사운드 파일 이름
	/// </summary>
	public string sSoundFileName = string.Empty;

	/// <summary>
	/// 반복해서 플레이 할것인가
	/// </summary>
	public int iLoop = 0;
}
