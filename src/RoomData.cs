/// <summary>
/// One room of the save. Floor f holds the slots 2f-2 and 2f-1 of iUserCatID; 0 is an empty slot.
/// </summary>
public class RoomData
{
	public int iRoomID;					// tb_room id: type*1000 + storage level*10 + member level
	public int iRoomType;				// eRoomType
	public int[] iUserCatID;			// cat UIDs
	public int iCurrentCatCnt;			// occupied slots

	public ulong iAccumulatedGoods;		// stored resources
	public ulong iAccumulated_Max;		// storage cap
	public ulong iGetExpPerHour;		// exp per hour of each working cat

	// First free slot.
	public void InsertMember(int _uid)
	{
		InsertMemberAt(_uid, 0, iUserCatID.Length);
	}

	// A free slot of that floor.
	public void InsertMember(int _uid, int _floor)
	{
		if (_floor < 1)
		{
			return;
		}

		InsertMemberAt(_uid, _floor * 2 - 2, _floor * 2);
	}

	// The first free slot of _from.._to - 1; a cat already in the room is not added twice.
	void InsertMemberAt(int _uid, int _from, int _to)
	{
		if (_uid == 0 || IsMember(_uid))
		{
			return;
		}

		for (int i = _from; i < _to && i < iUserCatID.Length; i++)
		{
			if (iUserCatID[i] == 0)
			{
				iUserCatID[i] = _uid;
				iCurrentCatCnt++;
				return;
			}
		}
	}

	public void RemoveMember(int _uid)
	{
		if (_uid == 0)
		{
			return;
		}

		for (int i = 0; i < iUserCatID.Length; i++)
		{
			if (iUserCatID[i] == _uid)
			{
				iUserCatID[i] = 0;
				iCurrentCatCnt--;
			}
		}
	}

	bool IsMember(int _uid)
	{
		for (int i = 0; i < iUserCatID.Length; i++)
		{
			if (iUserCatID[i] == _uid)
			{
				return true;
			}
		}
		return false;
	}
}
