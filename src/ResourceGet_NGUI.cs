/*
 * Shows a floating NGUI badge with a cat slot's hourly output: fruit and food at location 2, coins
 * at location 3, plus an experience line below level 5. SetResourceGet binds the CatSlot, fills
 * the texts and sets bActive, and RefreshResourceGet recomputes them for the same cat. DisplayGet
 * colours the texts and shows the badge for 1.1 seconds, while Update keeps it over the parent
 * each frame. Awake must run first, because the other methods use the widgets it caches.
 */
using UnityEngine;
using System.Collections;

public class ResourceGet_NGUI : FollowNgui {
	GameObject kCount_Cat;
	UISprite count_cat_sprite;
	UILabel text_count_get;
	GameObject icon_xp;
	UILabel text_count_food;
	CGameManager CGame;
	CGameDef kDef;
	CatSlot kCat;

	ulong lGetResource;
	ulong lGetExp;
	
	/// <summary>
	/// Set by SetResourceGet for every location except 4, and read by Coroutine_DisplayResourceGet
	/// to choose a timed show or an immediate hide.
	/// </summary>
	public bool bActive;
	public ResourceGet_NGUI () {

	}
	/// <summary>
	/// If a named child in one of these paths is missing, the chained FindChild calls throw a
	/// NullReferenceException.
	/// </summary>
	void Awake() {
		CGame = CGameManager.Instance;
		kDef = CGame.kDef;
		
		kGo = this.gameObject;
		kTr = this.transform;
		
		count_cat_sprite = kTr.FindChild("ani").FindChild("pos_icon").FindChild("img_icon").GetComponent<UISprite>();
		text_count_get = kTr.FindChild("ani").FindChild("text_count").GetComponent<UILabel>();
		icon_xp = kTr.FindChild("ani").FindChild("pos_icon").FindChild("img_icon_food").gameObject;
		text_count_food = kTr.FindChild("ani").FindChild("text_count_food").GetComponent<UILabel>();

		point_y = 0.2f;
	}
	
	//자원 획득량 갱신
	public void RefreshResourceGet() {
		// Does nothing until SetResourceGet has bound a cat.
		if ( kCat == null ) {
			return;
		}

		if ( kCat.iLocation == 2 ) {
			//재화획득 갱신
			RoomData kRoom1st = CGame.Find_RoomArray ( 2 );
			TableInfo_room kRoom = CGame.kTable.GetTableInfo_room(kRoom1st.iRoomID);
			TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(kCat.iCatID);
			TableInfo_growth kGrowth = CGame.kTable.GetTableInfo_growth(kCatTable.iGrowthID, kCat.iLevel);

			count_cat_sprite.gameObject.SetActive ( true );
			text_count_get.gameObject.SetActive ( true );
			count_cat_sprite.spriteName = "img_icon_fruit";
			float fWeight = 1.0f;
			// A cat with status 3 earns half, so an iProduceFoodHour_Cur of 120 is shown as "+60",
			// and the ulong cast drops any fraction.
			if ( kCat.iCatStatus == 3 ) {
				fWeight = 0.5f;
			}
			text_count_get.text = "+" + CGame.ConvertToString((ulong)(kCat.iProduceFoodHour_Cur*fWeight));

			// A refresh shows the experience line again below level 5, which undoes a hide made by
			// DisplayGet.
			if ( kCat.iLevel >= 5 ) {
				icon_xp.SetActive(false);
				text_count_food.gameObject.SetActive(false);
			}
			else {
				icon_xp.SetActive(true);
				text_count_food.gameObject.SetActive(true);
			}

			// With the buff, the room's bonus factor is added before dividing by 1800: 3600 with
			// fCoupleBonusExp 0.5 gives (3600 + 1800) / 1800 = 3, which becomes 1 after halving
			// for status 3 and truncating.
			if ( kCat.iSameBuff == 0 ) {
				text_count_get.color = Color.white;
				text_count_food.text = "+" + CGame.ConvertToString((ulong)System.Math.Truncate(((kRoom1st.iGetExpPerHour/1800)*fWeight)));
			} else {
				text_count_get.color = Color.green;
				text_count_food.text = "+" + CGame.ConvertToString((ulong)System.Math.Truncate(((kRoom1st.iGetExpPerHour + kRoom1st.iGetExpPerHour*CGame.kSysT.fCoupleBonusExp))/1800.0f*fWeight));
			}
		}
		else if ( kCat.iLocation == 3 ) {
			// These are the same steps as for location 2, but they read room 3 and show coins from
			// iProduceCoinHour_Cur.
			RoomData kRoom2nd = CGame.Find_RoomArray ( 3 );
			TableInfo_room kRoom = CGame.kTable.GetTableInfo_room(kRoom2nd.iRoomID);
			TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(kCat.iCatID);
			TableInfo_growth kGrowth = CGame.kTable.GetTableInfo_growth(kCatTable.iGrowthID, kCat.iLevel);

			float fWeight = 1.0f;
			if ( kCat.iCatStatus == 3 ) {
				fWeight = 0.5f;
			}
			count_cat_sprite.gameObject.SetActive ( true );
			text_count_get.gameObject.SetActive ( true );
			count_cat_sprite.spriteName = "img_icon_coin";
			text_count_get.text = "+" + CGame.ConvertToString ((ulong)(kCat.iProduceCoinHour_Cur*fWeight));
			if ( kCat.iLevel >= 5 ) {
				icon_xp.SetActive(false);
				text_count_food.gameObject.SetActive(false);
			}
			else {
				icon_xp.SetActive(true);
				text_count_food.gameObject.SetActive(true);
			}
			if ( kCat.iSameBuff == 0 ) {
				text_count_get.color = Color.white;
				text_count_food.text = "+" + CGame.ConvertToString((ulong)System.Math.Truncate(((kRoom2nd.iGetExpPerHour/1800)*fWeight)));
			} else {
				text_count_get.color = Color.green;
				text_count_food.text = "+" + CGame.ConvertToString((ulong)System.Math.Truncate(((kRoom2nd.iGetExpPerHour + kRoom2nd.iGetExpPerHour*CGame.kSysT.fCoupleBonusExp))/1800.0f*fWeight));
			}
		}
	}

	//자원 획득량 정해주기
	public void SetResourceGet(CatSlot _kCat) {
		// The cat is stored before the location checks, so later calls use it even when location 4
		// returns early.
		kCat = _kCat;

		// This repeats the RefreshResourceGet computation, so both must change together.
		if ( kCat.iLocation == 2 ) {
			RoomData kRoom1st = CGame.Find_RoomArray ( 2 );
			TableInfo_room kRoom = CGame.kTable.GetTableInfo_room(kRoom1st.iRoomID);
			TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(_kCat.iCatID);
			TableInfo_growth kGrowth = CGame.kTable.GetTableInfo_growth(kCatTable.iGrowthID, _kCat.iLevel);

			count_cat_sprite.gameObject.SetActive ( true );
			text_count_get.gameObject.SetActive ( true );
			count_cat_sprite.spriteName = "img_icon_fruit";
			float fWeight = 1.0f;
			if ( kCat.iCatStatus == 3 ) {
				fWeight = 0.5f;
			}
			text_count_get.text = "+" + CGame.ConvertToString((ulong)(kCat.iProduceFoodHour_Cur*fWeight));

			if ( kCat.iLevel >= 5 ) {
				icon_xp.SetActive(false);
				text_count_food.gameObject.SetActive(false);
			}
			else {
				icon_xp.SetActive(true);
				text_count_food.gameObject.SetActive(true);
			}

			if ( _kCat.iSameBuff == 0 ) {
				text_count_get.color = Color.white;
				text_count_food.text = "+" + CGame.ConvertToString((ulong)System.Math.Truncate(((kRoom1st.iGetExpPerHour/1800)*fWeight)));
			} else {
				text_count_get.color = Color.green;
				text_count_food.text = "+" + CGame.ConvertToString((ulong)System.Math.Truncate(((kRoom1st.iGetExpPerHour + kRoom1st.iGetExpPerHour*CGame.kSysT.fCoupleBonusExp))/1800.0f*fWeight));
			}
		}
		else if ( kCat.iLocation == 3 ) {
			RoomData kRoom2nd = CGame.Find_RoomArray ( 3 );
			TableInfo_room kRoom = CGame.kTable.GetTableInfo_room(kRoom2nd.iRoomID);
			TableInfo_cat kCatTable = CGame.kTable.GetTableInfo_cat(_kCat.iCatID);
			TableInfo_growth kGrowth = CGame.kTable.GetTableInfo_growth(kCatTable.iGrowthID, _kCat.iLevel);

			float fWeight = 1.0f;
			if ( kCat.iCatStatus == 3 ) {
				fWeight = 0.5f;
			}
			count_cat_sprite.gameObject.SetActive ( true );
			text_count_get.gameObject.SetActive ( true );
			count_cat_sprite.spriteName = "img_icon_coin";
			text_count_get.text = "+" + CGame.ConvertToString ((ulong)(kCat.iProduceCoinHour_Cur*fWeight));
			if ( kCat.iLevel >= 5 ) {
				icon_xp.SetActive(false);
				text_count_food.gameObject.SetActive(false);
			}
			else {
				icon_xp.SetActive(true);
				text_count_food.gameObject.SetActive(true);
			}
			if ( _kCat.iSameBuff == 0 ) {
				text_count_get.color = Color.white;
				text_count_food.text = "+" + CGame.ConvertToString((ulong)System.Math.Truncate(((kRoom2nd.iGetExpPerHour/1800)*fWeight)));
			} else {
				text_count_get.color = Color.green;
				text_count_food.text = "+" + CGame.ConvertToString((ulong)System.Math.Truncate(((kRoom2nd.iGetExpPerHour + kRoom2nd.iGetExpPerHour*CGame.kSysT.fCoupleBonusExp))/1800.0f*fWeight));
			}
		}
		else if ( kCat.iLocation == 4 ) {
			// Location 4 leaves the texts and bActive as they were.
			return;
		}
		bActive = true;
	}




	
	//자원 획득량 정보 표시
	public void DisplayGet() {
		// The bound cat is read here without a null check, so SetResourceGet must have been called
		// first.
		if ( parent != null ) {
			//체력이 닳아서 일 못함...
			if ( kCat.iHappyCount > 0 ) {
				return;
			}
			//텍스트 컬러부분에 대한 구분 처리
			//정지상태
			if ( kCat.iStopCount > 0 ) {

				// Stop is checked before buff, so a stopped cat that has a buff still shows red.
				text_count_get.color = Color.red;
				text_count_food.color = Color.red;
			}
			//시너지 버프 받고 있을 때
			else if ( kCat.iSameBuff > 0 ) {

				text_count_get.color = Color.green;
				text_count_food.color = Color.green;
			}
			else {

				text_count_get.color = Color.white;
				text_count_food.color = Color.white;
			}
			if ( kCat.iLevel >= 5 ) {
				icon_xp.SetActive(false);
				text_count_food.gameObject.SetActive(false);
			}
			// Unity cannot start a coroutine on an inactive GameObject, so the object is activated
			// first.
			gameObject.SetActive (true);
			StartCoroutine(Coroutine_DisplayResourceGet());
		}
	}

	IEnumerator Coroutine_DisplayResourceGet () {
		if ( bActive ) {
			WaitForSeconds kWait = new WaitForSeconds(1.1f);

			kGo.SetActive(true);
			yield return kWait;
			kGo.SetActive(false);
		}
		else {
			kGo.SetActive(false);
		}
	}

	/// <summary>
	/// An offset point_y of 0.2 with a parent localScale.y of 2 places the badge 0.4 above the
	/// parent. Without a parent or worldCam the badge deactivates itself, which also stops further
	/// Update calls.
	/// </summary>
	void Update () {
		if ( parent != null && worldCam != null ) {
			Camera kCamera = NGUITools.FindCameraForLayer ( kGo.layer );
			Vector3 kPos = parent.position;
			kPos.x += point_x * parent.localScale.x;
			kPos.y += point_y * parent.localScale.y;
			kPos.z = 0;
			kTr.position = kPos;
		}
		else {
			this.gameObject.SetActive ( false );
		}
	}
}
