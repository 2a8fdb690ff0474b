/// <summary>
/// Room types. The value is CatSlot.iLocation and RoomData.iRoomType; kDef.kRoomArray[type - 1].
/// </summary>
public enum eRoomType
{
	room_wait = 1,		// waiting room
	room_exp = 2,		// fish: food and exp
	room_coin = 3,		// temple: coin and exp
	room_goods = 4,		// cafe: rest
	room_love = 5,		// love room: promotion
	room_event = 6,		// event
}
