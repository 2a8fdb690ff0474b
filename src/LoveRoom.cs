using UnityEngine;

/// <summary>
/// State of one cat slot's promotion or love room.
/// </summary>
public class LoveRoom {
	public int iStep;					//해당 캣슬롯의 현재 단계 비교는 데이터 char_param STEP으로
	public int iPromoteMode;			//승급/연애의 방 상황 - 1 재료고르기준비, 2 재료고르기완료, 3 승급모드, 4 승급준비완료
	public CatSlot kPromoteCat;			//승급인지 연애의방인지 구별하기 위함
	public CatSlot kMaterialCat;		//선택한 재료 윈도우에서 확인 할 수 있는
	public CTimeUnit LeftTime;			//남은 시간
	public bool bComplete;
}
