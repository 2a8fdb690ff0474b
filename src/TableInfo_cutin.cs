using UnityEngine;

/// <summary>
/// Row of the cut-in table. Unlike the other tables, the text and control fields default to null,
/// not string.Empty, so callers must check for null.
/// </summary>
public class TableInfo_cutin
{
    /// <summary>
    /// ID
    /// </summary>
    public int iID = 0;

    /// <summary>
    /// 동작 명령어
    /// </summary>
    public string sControl = null;

    /// <summary>
    /// 동작 매개변수 1
    /// </summary>
    public string sParam1 = null;

    /// <summary>
    /// 텍스트 (한국어)
    /// </summary>
    public string sText_kr = null;

    /// <summary>
    /// 텍스트 (영어)
    /// </summary>
    public string sText_us = null;

    /// <summary>
    /// 텍스트 (일본어)
    /// </summary>
    public string sText_jp = null;

    /// <summary>
    /// 텍스트 (중국어)
    /// </summary>
    public string sText_cn = null;    
}
