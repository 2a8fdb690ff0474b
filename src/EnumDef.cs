/// <summary>
/// Enums and sound ids shared by the scenes. The ones in namespace EnumDef are used only where
/// "using EnumDef;" is; the others are used without it.
/// </summary>
namespace EnumDef
{
	// tb_collection.iPriceType; LIGHT..LIFE are also the IsMaterial index
	public enum Price_Type
	{
		LIGHT = 1,
		EARTH = 2,
		LIFE = 3,
		CASH = 4,
		HONOR = 5,
	}

	// RoomData.iRoomType of the room a cat plays in
	public enum ROOM_TYPE
	{
		FISH = 2,
		TEMPLE = 3,
		PLAY = 4,
	}

	public enum PLAY_RESULT
	{
		FAIL = 1,
		COOL_SUCCESS = 2,
		EXCELLENT_SUCCESS = 3,
	}

	// kDef.iLanguage
	public enum LANGUAGES
	{
		KOREAN = 1,
		ENGLISH = 2,
		JAPANESE = 3,
	}

	// CatSlot.iAttribute = iMaterial_01..03
	public enum ATTRIBUTE
	{
		FIRE = 1,
		WATER = 2,
		EARTH = 3,
	}
}

// _SceneMain view index
public enum ROOM_INDEX
{
	FISH = 2,
	TEMPLE = 3,
	SCOUT = 4,
}

// cCatController.CatWithPlayAni
public enum PLAY_ANIMATION
{
	IDLE,
	NORMAL,
	GOOD,
	FAIL,
	TOUCH,
	TOUCH_BADD,
}

// CatSlot.iCatStatus
public enum CAT_STATUS
{
	WORK = 2,
	STOP = 3,
	PLAY = 4,
}

// CatSlot.iCatStatus, as the zoom view names it
public enum mCatStatus
{
	STATUS_COLLECT = 1,
	STATUS_IDLE = 2,
	STATUS_SKILL = 3,
	STATUS_ZOOM = 4,
}

// tb_sound ids
public static class SOUND_INDEX
{
	public const int DROP_MONEY = 20304;
	public const int UI_REWARD = 20113;
	public const int UI_CASH = 20114;
}

// tb_sound ids of the popups: open, close, close animation
public static class eSoundID
{
	public const int ePopup_01 = 20101;
	public const int ePopup_03 = 20103;
	public const int ePopup_05 = 20105;
}

// tb_sound ids of the love room
public enum eSound
{
	BATTLE_READY = 20101,
	OPTION_ICON = 20104,
	BATTLE_INTRO_START = 20403,
	BATTLE_WIN = 20405,
}
