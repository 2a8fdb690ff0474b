using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_skill
{
	/// <summary>
	/// ID
	/// </summary>
	public int iID = 0;
	
	/// <summary>
	/// 발동 타입
	/// </summary>
	public int iApplytype = 0;
	
	/// <summary>
	/// 적용 이펙트
	/// </summary>
	public int iEffectApply = 0;

	/// <summary>
	/// 보정 수치
	/// </summary>
	public float fBonusValue = 0;
	
	/// <summary>
	/// 넘버링
	/// </summary>
	public int iNumbering = 0;	
	
	/// <summary>
	/// 스킬 이름 - 한국어
	/// </summary>
	public string sSkillNameKor = string.Empty;
	
	/// <summary>
	/// 스킬 이름 - 영어
	/// </summary>
	public string sSkillNameEng = string.Empty;
	
	/// <summary>
	/// 스킬 이름 - 일본어
	/// </summary>
	public string sSkillNameJpn = string.Empty;
	
	/// <summary>
	/// 스킬 효과-한글
	/// </summary>
	public string sSkillDescKor = string.Empty;
	
	/// <summary>
	/// 스킬 효과-영어
	/// </summary>
	public string sSkillDescEng = string.Empty;
	
	/// <summary>
	/// 스킬 효과-일본어
	/// </summary>
	public string sSkillDescJpn = string.Empty;	
}
