using System.Text.Json.Serialization;

/// <summary>
/// One cat of the save. iUID 0 is an empty slot; iCatID 0 an empty scout offer.
/// </summary>
public class CatSlot
{
	public int iUID;					// 0 = empty
	public int iCatID;					// tb_cat
	public int iCatNameID;				// tb_catname iIndex
	public int iGrade;
	public int iLevel;					// 1..5
	public int iAttribute;				// 1..3 = iMaterial_01..03
	public int iLocation;				// eRoomType
	public int iCatStatus;				// 1 idle (room full), 2 working, 3 stopped, 4 playing

	public int iHp_Cur;
	public int iMax_Hp;
	public int iStopCount;				// seconds stopped
	public int iHappyCount;				// seconds without HP loss
	public string sHappyCoolTime = string.Empty;
	public string sStopCoolTime = string.Empty;
	public string sEstimatedTimeLeft = string.Empty;	// love room end time

	public ulong iExp_Cur;
	public ulong iProduceFoodHour_Cur;	// food per 2 s work tick
	public ulong iProduceCoinHour_Cur;	// coin per 2 s work tick
	public ulong iFusionCost;
	public float fAccidentPer;			// 0..1

	public int iSkill_01;
	public int iSkill_02;
	public int iSkill_03;

	public int iCustom_01;				// equipped customize items (tb_model)
	public int iCustom_02;
	public int iCustom_03;
	public int iCustom_04;

	public int iModelID_01;				// parts (tb_model)
	public int iModelID_02;
	public int iModelID_03;
	public int iModelID_04;
	public int iModelID_05;
	public int iModelID_06;
	public int iModelID_07;				// head colour

	public int iLoveMode;				// 1 power-up, 2 rank-up
	public int iSameBuff;				// 1 = couple on the same floor

	[JsonIgnore]
	public CatSlot SameFloorCat;		// the partner on the same floor, or null

	// Stats from tb_cat (after a promotion too), tb_growth of the level and the same-floor partner.
	public void UpdateCat()
	{
		TableInfo kTable = CGameManager.Instance.kTable;
		TableInfo_cat kCatT = kTable.GetTableInfo_cat(iCatID);

		if (kCatT == null)
		{
			return;
		}

		TableInfo_growth kGrowT = kTable.GetTableInfo_growth(kCatT.iGrowthID, iLevel);
		TableInfo_system kSysT = kTable.GetTableInfo_system(0);

		float fFoodBonus = 0.0f;
		float fCoinBonus = 0.0f;
		float fHealthBonus = 0.0f;

		if (kGrowT != null)
		{
			fFoodBonus = kGrowT.fFoodBonus;
			fCoinBonus = kGrowT.fCoinBonus;
			fHealthBonus = kGrowT.fHealthBonus;
		}

		// 궁합: the couple bonus while a partner shares the floor
		iSameBuff = 0;
		if (SameFloorCat != null)
		{
			iSameBuff = 1;
			fFoodBonus += kSysT.fCoupleProductionBonus;
			fCoinBonus += kSysT.fCoupleProductionBonus;
		}

		// the rooms pay every 2 s: 1800 ticks an hour
		iProduceFoodHour_Cur = (ulong)(kCatT.iProduceFoodPerHour * (1.0f + fFoodBonus) / 1800.0f);
		iProduceCoinHour_Cur = (ulong)(kCatT.iProduceCoinPerHour * (1.0f + fCoinBonus) / 1800.0f);

		iMax_Hp = (int)(kCatT.iMaxHealth * (1.0f + fHealthBonus));
		if (iHp_Cur > iMax_Hp)
		{
			iHp_Cur = iMax_Hp;
		}

		iGrade = kCatT.iGrade;
		iAttribute = kCatT.iAttribute;
		iFusionCost = kCatT.iFusionCost;
		fAccidentPer = kCatT.fAccidentModifier;
	}
}
