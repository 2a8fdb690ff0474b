using UnityEngine;

/// <summary>
/// 테이블 데이타를 가지는 데이타 베이스 클래스
/// </summary>
public class TableInfo_pattern
{
    /// <summary>
    /// ID
    /// </summary>
    public int iID = 0;
	
    /// <summary>
    /// 난이도
    /// </summary>
    public int iLevel = 0;

    /// <summary>
    /// 연주 악기
    /// </summary>
    public int iPlayInstrument = 0;

    /// <summary>
    /// 누적 노트 갯수
    /// </summary>
    public int iKeyNoteCnt = 0;

    /// <summary>
    /// 이동 노트 갯수
    /// </summary>
    public int iKey = 0;

    /// <summary>
    /// 히든 노트 갯수
    /// </summary>
    public int iConsealCnt = 0;
}
