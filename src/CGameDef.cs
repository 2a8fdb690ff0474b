using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// The player's state and its rules. The save is one JSON string under PlayerPrefs "ttu_neko":
/// every field of this class, public or not, except the [JsonIgnore] ones.
/// </summary>
public class CGameDef : MonoBehaviour
{
	const int iMaxCatCount = 100;		// cat slots, and the seats of every room
	const int iScoutCount = 3;
	const int iRoomCount = 6;
	const int iCouponCount = 100;

	public CatSlot[] kCatArray;			// owned cats, packed at the front; an empty slot has iUID 0
	public CatSlot[] kCatScoutArray;	// scout offers
	public RoomData[] kRoomArray;		// index = room type - 1
	public int[] iCoupon_Index;			// used coupons, 0 = free

	public int iUserIndex;				// 0 = new player
	public int iLanguage;				// 1 kor, 2 eng, 3 jpn
	public int iUserLevel;
	public bool LevelUp;				// a level-up popup is due

	public ulong iUserCoin;
	public ulong iUserFood;
	public int iUserGem;
	public ulong iMaterial_01;
	public ulong iMaterial_02;
	public ulong iMaterial_03;
	public ulong iFamePoint;			// honor
	public ulong iFameExp;

	public int iLastCatID;				// last UID given
	public int iCurrentSlotCnt;			// base cat slots
	public int iSlotExpansionCnt;		// bought cat slots
	public int iLargestGrade;

	public int iQuestIndex;				// tb_questlist
	public int iQuestQuality;			// quest seconds left
	public int iQuestRefresh_Count;
	public int m_next_exp;

	public int iPlayTouchCount;
	public int MaxContestScore;
	public int iCurrentContestCount;

	public int iLoveQuestIndex_01;		// event quest of each love slot, 0 = none
	public int iLoveQuestIndex_02;
	public int iLoveQuestIndex_03;
	public int iLoveQuestIndex_04;
	public int iLoveQuestIndex_05;
	public int iLoveQuestIndex_06;
	public int iSucess_Quest_01;		// its stars
	public int iSucess_Quest_02;
	public int iSucess_Quest_03;
	public int iSucess_Quest_04;
	public int iSucess_Quest_05;
	public int iSucess_Quest_06;

	public int iTuto_Lobby;				// tutorials seen, 0/1
	public int iTuto_Fruit;
	public int iTuto_Cafe;
	public int iTuto_Love;
	public int iTuto_Mine;
	public int iTuto_Play;
	public int iTuto_Event;
	public int iTuto_QuestIcon;
	public int iTuto_Roomopen;
	public int iTuto_SlotFull;
	public int iTuto_CatInput;
	public int iTuto_CatStop;
	public int iTuto_Customize;

	public float fVolum_BGM;
	public float fVolum_Sound;

	public string sLastLoginDate;		// DateTime.ToString() of the last save
	public string sScoutRefreshTime;	// next scout offers; empty = now

	[JsonIgnore]
	public string sCloudData = string.Empty;	// the cloud copy, made by ConvertSaveCloudData

	List<int> kUnlockItemList;			// customize items owned (tb_model)
	Dictionary<int, int> kProductList;	// quest items and their counts

	static readonly JsonSerializerOptions kJsonOption = new JsonSerializerOptions { IncludeFields = true };

	///////////////////////////////////////////////////////////////////////////////
	// 저장

	// A new player: empty cats, the six rooms at level 1. Money and the first cats come from the title.
	public void InitDatabase()
	{
		kCatArray = new CatSlot[iMaxCatCount];
		for (int i = 0; i < kCatArray.Length; i++)
		{
			kCatArray[i] = new CatSlot();
		}

		kCatScoutArray = new CatSlot[iScoutCount];
		for (int i = 0; i < kCatScoutArray.Length; i++)
		{
			kCatScoutArray[i] = new CatSlot();
		}

		kRoomArray = new RoomData[iRoomCount];
		for (int i = 0; i < kRoomArray.Length; i++)
		{
			kRoomArray[i] = new RoomData();
			kRoomArray[i].iRoomType = i + 1;
			kRoomArray[i].iRoomID = (i + 1) * 1000 + 11;
			kRoomArray[i].iUserCatID = new int[iMaxCatCount];
			SetRoomMaxCapaCity(kRoomArray[i]);
			SetRoomExpPer_Hour(kRoomArray[i]);
		}

		iCoupon_Index = new int[iCouponCount];
		kUnlockItemList = new List<int>();
		kProductList = new Dictionary<int, int>();

		iUserIndex = 0;
		iLanguage = 0;
		iUserLevel = 1;
		LevelUp = false;

		iUserCoin = 0;
		iUserFood = 0;
		iUserGem = 0;
		iMaterial_01 = 0;
		iMaterial_02 = 0;
		iMaterial_03 = 0;
		iFamePoint = 0;
		iFameExp = 0;

		iLastCatID = 0;
		iCurrentSlotCnt = 0;
		iSlotExpansionCnt = 0;
		iLargestGrade = 0;

		iQuestIndex = 0;
		iQuestQuality = 0;
		iQuestRefresh_Count = 3;
		m_next_exp = 0;

		iPlayTouchCount = 0;
		MaxContestScore = 0;
		iCurrentContestCount = 0;

		iLoveQuestIndex_01 = 0;
		iLoveQuestIndex_02 = 0;
		iLoveQuestIndex_03 = 0;
		iLoveQuestIndex_04 = 0;
		iLoveQuestIndex_05 = 0;
		iLoveQuestIndex_06 = 0;
		iSucess_Quest_01 = 0;
		iSucess_Quest_02 = 0;
		iSucess_Quest_03 = 0;
		iSucess_Quest_04 = 0;
		iSucess_Quest_05 = 0;
		iSucess_Quest_06 = 0;

		iTuto_Lobby = 0;
		iTuto_Fruit = 0;
		iTuto_Cafe = 0;
		iTuto_Love = 0;
		iTuto_Mine = 0;
		iTuto_Play = 0;
		iTuto_Event = 0;
		iTuto_QuestIcon = 0;
		iTuto_Roomopen = 0;
		iTuto_SlotFull = 0;
		iTuto_CatInput = 0;
		iTuto_CatStop = 0;
		iTuto_Customize = 0;

		fVolum_BGM = CGameManager.Instance.kSndManager.fVolume_bgm;
		fVolum_Sound = CGameManager.Instance.kSndManager.fVolume_fx;

		sLastLoginDate = DateTime.Now.ToString();
		sScoutRefreshTime = string.Empty;
	}

	public void SaveDatabase()
	{
		sLastLoginDate = DateTime.Now.ToString();

		PlayerPrefs.SetString("ttu_neko", MakeSaveData());
		PlayerPrefs.Save();
	}

	public void LoadDatabase()
	{
		ReadSaveData(PlayerPrefs.GetString("ttu_neko"));
	}

	// The cloud copy is the save itself; GoogleCloudSave uploads sCloudData.
	public void ConvertSaveCloudData()
	{
		sCloudData = MakeSaveData();
	}

	// Back from the cloud: the state of the copy, saved here as well.
	public void RestoreCloudData(string _data)
	{
		if (string.IsNullOrEmpty(_data))
		{
			return;
		}

		ReadSaveData(_data);
		SaveDatabase();

		CGameManager CGame = CGameManager.Instance;
		CGame.kQuestListT = CGame.kTable.GetTableInfo_questlist(iQuestIndex);
		if (CGame.kQuestListT == null)
		{
			CGame.QuestTableReFresh();
		}
	}

	// Options popup test button: reads back the last cloud copy without the cloud.
	public void TestLoadData(GameObject kGo)
	{
		if (string.IsNullOrEmpty(sCloudData))
		{
			return;
		}

		RestoreCloudData(sCloudData);
		Application.LoadLevel(Application.loadedLevel);
	}

	string MakeSaveData()
	{
		Dictionary<string, object> kData = new Dictionary<string, object>();

		foreach (FieldInfo kField in GetSaveFields())
		{
			kData[kField.Name] = kField.GetValue(this);
		}
		return JsonSerializer.Serialize(kData, kJsonOption);
	}

	// Fields missing from the data, or unreadable, keep the values of a new player.
	void ReadSaveData(string _data)
	{
		InitDatabase();

		Dictionary<string, JsonElement> kData = null;
		try
		{
			kData = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(_data);
		}
		catch (Exception e)
		{
			Debug.LogError("LoadDatabase : " + e.Message);
		}

		if (kData != null)
		{
			JsonElement kValue;

			foreach (FieldInfo kField in GetSaveFields())
			{
				if (!kData.TryGetValue(kField.Name, out kValue) || kValue.ValueKind == JsonValueKind.Null)
				{
					continue;
				}

				try
				{
					kField.SetValue(this, kValue.Deserialize(kField.FieldType, kJsonOption));
				}
				catch (Exception e)
				{
					Debug.LogError("LoadDatabase " + kField.Name + " : " + e.Message);
				}
			}
		}

		CheckDatabase();

		CGameManager.Instance.kSndManager.fVolume_bgm = fVolum_BGM;
		CGameManager.Instance.kSndManager.fVolume_fx = fVolum_Sound;
		CGameManager.Instance.kSndManager.SetVolume_bgm();
	}

	static List<FieldInfo> GetSaveFields()
	{
		List<FieldInfo> kList = new List<FieldInfo>();

		foreach (FieldInfo kField in typeof(CGameDef).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (!kField.IsDefined(typeof(JsonIgnoreAttribute), false))
			{
				kList.Add(kField);
			}
		}
		return kList;
	}

	// A loaded save gets the shape of a new one: full arrays, no null entries, rooms by type.
	void CheckDatabase()
	{
		kCatArray = FillCatArray(kCatArray, iMaxCatCount);
		kCatScoutArray = FillCatArray(kCatScoutArray, iScoutCount);

		// owned cats first
		int iOwned = 0;
		for (int i = 0; i < kCatArray.Length; i++)
		{
			if (kCatArray[i].iUID != 0)
			{
				CatSlot kCat = kCatArray[i];
				kCatArray[i] = kCatArray[iOwned];
				kCatArray[iOwned] = kCat;
				iOwned++;
			}
		}

		RoomData[] kRooms = new RoomData[iRoomCount];
		for (int i = 0; i < kRooms.Length; i++)
		{
			RoomData kRoom = null;
			if (kRoomArray != null && i < kRoomArray.Length)
			{
				kRoom = kRoomArray[i];
			}

			if (kRoom == null)
			{
				kRoom = new RoomData();
				kRoom.iRoomID = (i + 1) * 1000 + 11;
			}

			kRoom.iRoomType = i + 1;
			kRoom.iUserCatID = FillIntArray(kRoom.iUserCatID, iMaxCatCount);
			kRoom.iCurrentCatCnt = 0;
			for (int j = 0; j < kRoom.iUserCatID.Length; j++)
			{
				if (kRoom.iUserCatID[j] != 0)
				{
					kRoom.iCurrentCatCnt++;
				}
			}

			SetRoomMaxCapaCity(kRoom);
			SetRoomExpPer_Hour(kRoom);
			kRooms[i] = kRoom;
		}
		kRoomArray = kRooms;

		iCoupon_Index = FillIntArray(iCoupon_Index, iCouponCount);

		if (kUnlockItemList == null)
		{
			kUnlockItemList = new List<int>();
		}

		if (kProductList == null)
		{
			kProductList = new Dictionary<int, int>();
		}

		// The partners are not saved: the cats sharing a floor are linked again.
		LinkSameFloorCat();
	}

	CatSlot[] FillCatArray(CatSlot[] kArray, int iLength)
	{
		int iCount = iLength;
		if (kArray != null && kArray.Length > iCount)
		{
			iCount = kArray.Length;
		}

		CatSlot[] kResult = new CatSlot[iCount];
		for (int i = 0; i < kResult.Length; i++)
		{
			if (kArray != null && i < kArray.Length && kArray[i] != null)
			{
				kResult[i] = kArray[i];
			}
			else
			{
				kResult[i] = new CatSlot();
			}

			if (kResult[i].sHappyCoolTime == null)
			{
				kResult[i].sHappyCoolTime = string.Empty;
			}
			if (kResult[i].sStopCoolTime == null)
			{
				kResult[i].sStopCoolTime = string.Empty;
			}
			if (kResult[i].sEstimatedTimeLeft == null)
			{
				kResult[i].sEstimatedTimeLeft = string.Empty;
			}
		}
		return kResult;
	}

	int[] FillIntArray(int[] iArray, int iLength)
	{
		int iCount = iLength;
		if (iArray != null && iArray.Length > iCount)
		{
			iCount = iArray.Length;
		}

		int[] iResult = new int[iCount];
		if (iArray != null)
		{
			iArray.CopyTo(iResult, 0);
		}
		return iResult;
	}

	void LinkSameFloorCat()
	{
		for (int i = 0; i < kCatArray.Length; i++)
		{
			kCatArray[i].SameFloorCat = null;
		}

		// The waiting room has no floors.
		for (int i = 1; i < kRoomArray.Length; i++)
		{
			int[] iUserCatID = kRoomArray[i].iUserCatID;

			for (int j = 0; j + 1 < iUserCatID.Length; j += 2)
			{
				CatSlot kCat_01 = FindCatSlot(iUserCatID[j]);
				CatSlot kCat_02 = FindCatSlot(iUserCatID[j + 1]);

				if (kCat_01 != null && kCat_02 != null)
				{
					kCat_01.SameFloorCat = kCat_02;
					kCat_02.SameFloorCat = kCat_01;
				}
			}
		}

		for (int i = 0; i < kCatArray.Length; i++)
		{
			if (kCatArray[i].iUID != 0)
			{
				kCatArray[i].UpdateCat();
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////
	// 고양이

	// A new cat of tb_cat _catID at level 1, not yet owned: the caller gives the UID and inserts it.
	public CatSlot CreateCat(int _catID)
	{
		TableInfo kTable = CGameManager.Instance.kTable;
		TableInfo_cat kCatT = kTable.GetTableInfo_cat(_catID);

		CatSlot kCat = new CatSlot();
		kCat.iCatID = _catID;
		kCat.iLevel = 1;
		kCat.iLocation = (int)eRoomType.room_wait;
		kCat.iCatStatus = 2;
		kCat.iSkill_01 = kCatT.iSkill_01;
		kCat.iSkill_02 = kCatT.iSkill_02;

		kCat.UpdateCat();
		kCat.iHp_Cur = kCat.iMax_Hp;

		// part n comes from the cast model group iModelID + n
		kCat.iModelID_01 = SelectModelID(kTable.GetTableInfo_cast_model_array(kCatT.iModelID + 1));
		kCat.iModelID_02 = SelectModelID(kTable.GetTableInfo_cast_model_array(kCatT.iModelID + 2));
		kCat.iModelID_03 = SelectModelID(kTable.GetTableInfo_cast_model_array(kCatT.iModelID + 3));
		kCat.iModelID_04 = SelectModelID(kTable.GetTableInfo_cast_model_array(kCatT.iModelID + 4));
		kCat.iModelID_05 = SelectModelID(kTable.GetTableInfo_cast_model_array(kCatT.iModelID + 5));
		kCat.iModelID_06 = SelectModelID(kTable.GetTableInfo_cast_model_array(kCatT.iModelID + 6));
		kCat.iModelID_07 = SetHeadColor(kCat);

		// the name: tb_catname group of the cat's kind, weighted by fRandomPer
		TableInfo_catname[] kNameT = kTable.GetTableInfo_catname_array(kCatT.iKinType);
		int iRand = UnityEngine.Random.Range(0, 100);
		int iPer = 0;
		for (int i = 0; i < kNameT.Length; i++)
		{
			kCat.iCatNameID = kNameT[i].iIndex;
			iPer += Mathf.RoundToInt(kNameT[i].fRandomPer * 100);
			if (iRand < iPer)
			{
				break;
			}
		}

		return kCat;
	}

	// Weighted pick by fRandomPer; 0 when there is no group.
	public int SelectModelID(TableInfo_cast_model[] kModelT)
	{
		if (kModelT == null)
		{
			return 0;
		}

		int iModelID = 0;
		int iRand = UnityEngine.Random.Range(0, 100);
		int iPer = 0;

		for (int i = 0; i < kModelT.Length; i++)
		{
			if (kModelT[i] == null)
			{
				continue;
			}

			iModelID = kModelT[i].iModelID;
			iPer += Mathf.RoundToInt(kModelT[i].fRandomPer * 100);
			if (iRand < iPer)
			{
				break;
			}
		}
		return iModelID;
	}

	// tb_model 12001..12010 are the hair colours (hex).
	public int SetHeadColor(CatSlot kCat)
	{
		return UnityEngine.Random.Range(12001, 12011);
	}

	// Into the first empty slot. A cat of the waiting room is counted there at once.
	public void InsertCatArray(CatSlot kCat)
	{
		for (int i = 0; i < kCatArray.Length; i++)
		{
			if (kCatArray[i].iUID == 0)
			{
				kCatArray[i] = kCat;

				if (kCat.iLocation == (int)eRoomType.room_wait)
				{
					kRoomArray[0].InsertMember(kCat.iUID);
				}
				return;
			}
		}
	}

	public CatSlot FindCatSlot(int _uid)
	{
		if (_uid == 0)
		{
			return null;
		}

		for (int i = 0; i < kCatArray.Length; i++)
		{
			if (kCatArray[i].iUID == _uid)
			{
				return kCatArray[i];
			}
		}
		return null;
	}

	// Out of its room and of the owned cats.
	public void KickCat(CatSlot kCat)
	{
		if (kCat == null || kCat.iUID == 0)
		{
			return;
		}

		RoomData kRoom = CGameManager.Instance.Find_RoomArray(kCat.iLocation);
		if (kRoom != null)
		{
			kRoom.RemoveMember(kCat.iUID);
			SetRoomMaxCapaCity(kRoom);
			SetRoomExpPer_Hour(kRoom);
		}

		if (kCat.SameFloorCat != null)
		{
			kCat.SameFloorCat.SameFloorCat = null;
			kCat.SameFloorCat.UpdateCat();
			kCat.SameFloorCat = null;
		}

		// The owned cats stay packed at the front.
		for (int i = 0; i < kCatArray.Length; i++)
		{
			if (kCatArray[i].iUID == kCat.iUID)
			{
				for (int j = i; j < kCatArray.Length - 1; j++)
				{
					kCatArray[j] = kCatArray[j + 1];
				}
				kCatArray[kCatArray.Length - 1] = new CatSlot();
				return;
			}
		}
	}

	public int GetCatCount()
	{
		int iCount = 0;
		for (int i = 0; i < kCatArray.Length; i++)
		{
			if (kCatArray[i].iUID != 0)
			{
				iCount++;
			}
		}
		return iCount;
	}

	public int GetCatMaxCount()
	{
		return iCurrentSlotCnt + iSlotExpansionCnt;
	}

	///////////////////////////////////////////////////////////////////////////////
	// 방

	public void SetRoomMaxCapaCity(RoomData kRoom)
	{
		TableInfo_room kRoomT = CGameManager.Instance.kTable.GetTableInfo_room(kRoom.iRoomID);
		if (kRoomT == null)
		{
			return;
		}
		kRoom.iAccumulated_Max = kRoomT.iMaxCapacity;
	}

	public void SetRoomExpPer_Hour(RoomData kRoom)
	{
		TableInfo_room kRoomT = CGameManager.Instance.kTable.GetTableInfo_room(kRoom.iRoomID);
		if (kRoomT == null)
		{
			return;
		}
		kRoom.iGetExpPerHour = kRoomT.iGetExpPerHour;
	}

	///////////////////////////////////////////////////////////////////////////////
	// 아이템

	public void AddProduct(int _id, int _count)
	{
		kProductList[_id] = GetCountProduct(_id) + _count;
	}

	public int GetCountProduct(int _id)
	{
		int iCount = 0;
		kProductList.TryGetValue(_id, out iCount);
		return iCount;
	}

	public bool IsHaveProdcut(int _id, int _count)
	{
		return GetCountProduct(_id) >= _count;
	}

	public void ProductExpand(int _id, int _count)
	{
		int iCount = GetCountProduct(_id) - _count;
		if (iCount < 0)
		{
			iCount = 0;
		}
		kProductList[_id] = iCount;
	}

	// true = not owned yet, so it has a price
	public bool bNeedUnlockCustomItem(int _modelID)
	{
		return !kUnlockItemList.Contains(_modelID);
	}

	public void AddUnlockItem(int _modelID)
	{
		if (!kUnlockItemList.Contains(_modelID))
		{
			kUnlockItemList.Add(_modelID);
		}
	}

	///////////////////////////////////////////////////////////////////////////////
	// 재화. Checks only: CGameManager.MoneyExpand spends.

	// _type as MoneyExpand: 1 coin, 2 gem, 3 food, 4..6 material_01..03, 7 honor
	public bool IsMoney(ulong _money, int _type)
	{
		if (IsMoney_Nontext(_money, _type))
		{
			return true;
		}

		int iText = 100005;		// 재료 부족
		switch (_type)
		{
			case 1: iText = 100001; break;
			case 2: iText = 100004; break;
			case 3: iText = 100002; break;
			case 7: iText = 100014; break;
		}
		CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(iText));
		return false;
	}

	public bool IsMoney_Nontext(ulong _money, int _type)
	{
		ulong iHave = 0;
		switch (_type)
		{
			case 1: iHave = iUserCoin; break;
			case 2: iHave = iUserGem > 0 ? (ulong)iUserGem : 0; break;
			case 3: iHave = iUserFood; break;
			case 4: iHave = iMaterial_01; break;
			case 5: iHave = iMaterial_02; break;
			case 6: iHave = iMaterial_03; break;
			case 7: iHave = iFamePoint; break;
		}
		return iHave >= _money;
	}

	// Material n is money type n + 3, as MoneyExpand spends it (the love room upgrade: 4 = honor).
	public bool IsMaterial(ulong _count, int _material)
	{
		return IsMoney(_count, _material + 3);
	}

	public bool IsMaterial_Nontext(ulong _count, int _material)
	{
		return IsMoney_Nontext(_count, _material + 3);
	}

	public bool IsCash(int _cash)
	{
		return iUserGem >= _cash;
	}

	public bool IsFood(ulong _food)
	{
		return iUserFood >= _food;
	}

	public bool IsHonor(ulong _honor)
	{
		return iFamePoint >= _honor;
	}
}
