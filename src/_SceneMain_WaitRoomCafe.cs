/*
 * Drives the main scene's cafe, lobby and love-room waiting screens: ratio values for progress
 * bars, lobby scrolling, the grid of cat face icons, scout buttons, cafe floor expansion and
 * per-slot level-up effects. Room slot arrays such as DinnerRoom.iUserCatID hold 0 for an empty
 * slot, and a slot index picks which Cat_NN object or fx_make_NN effect is used. SetFaceGrid
 * clears Wait_Grid_lobby, gets a sorted list from GetAllCatArray or GetAllWaitCatArray, filters it
 * by mode and clones one icon per cat through SetWaitCatFace. InitCafeUI must run before
 * SetCafeRoomEntry, CafeFxOff or the expansion coroutine, since they use the fields it caches.
 * Expansion runs from the lock button bound in SetCafeRoomEntry, through SetExpandPop, to
 * Coroutine_Expansion_cafe, which ends by clearing bPopup and calling InserRoomRefresh.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class _SceneMain : MonoBehaviour
{
	/// <summary>
	/// Returns the share of dinner-room cats that are not stopped. It walks iUserCatID, skips zero
	/// entries, and counts cats whose iStopCount is 0 or less. With 4 cats, 3 of them at iStopCount
	/// 0, the result is 3 / 4 = 0.75.
	/// </summary>
	private float CalcCafeBarValue()
	{
		int rest_CatCnt = DinnerRoom.iCurrentCatCnt;
		int having_eat_CatCnt = 0;

		int idx = 0;

		CatSlot kCatSlot = null;

		// Runs once per cat, so idx has to be pushed past empty slots to reach each cat. i counts
		// only the cats found.
		for( int i = 0; i < DinnerRoom.iCurrentCatCnt; i++)
		{
			while( true )
			{
				//고양이가 있으면 계속한다.
				if( DinnerRoom.iUserCatID[idx] == 0)
				{
					idx++;

					//고양이 아이디가 0 인 상태에서 개체 수만큼 돌았으면 루프를 빠져나감.
					if( idx >= DinnerRoom.iUserCatID.Length)
						break;

					continue;
				}
					
				break;
			}

			kCatSlot = kDef.FindCatSlot(DinnerRoom.iUserCatID[idx]);
			if( kCatSlot.iStopCount <= 0 )having_eat_CatCnt++;
			// Moves past the slot just read so the next search starts after it.
			idx++;
		}

		// With no cats the loop did nothing, and this guard keeps the division from dividing by
		// zero.
		if( rest_CatCnt == 0 ) return 0.0f;

		return (float)having_eat_CatCnt / (float)rest_CatCnt;
	}
	
	/// <summary>
	/// Of the 9 love rooms, counts those with iStep above 3 and returns the share of them at
	/// exactly step 4. Steps {4, 5, 4, 0, ...} give 2 / 3, about 0.67. If no room is above step 3,
	/// the result is 0.
	/// </summary>
	private float CalcLoveBarValue()
	{
		int completeCatCnt = 0;
		int hadCatCnt = 0;
		for( int i = 0; i < 9; i++ )
		{
			if( kLoveRoomArray[i].iStep > 3 )
			{
				hadCatCnt++;
				
				if( kLoveRoomArray[i].iStep == 4 )
				{
					completeCatCnt++;
				}
			}
		}

		if( hadCatCnt == 0 )
			return 0.0f;

		return (float)completeCatCnt / (float)hadCatCnt;
	}

	/// <summary>
	/// Scrolls UI_Main downward by _speed units per second and moves bg_main_02 the opposite way at
	/// half speed, stopping at y = -630. With _speed 1000 and a 0.016 s frame, UI_Main moves 16
	/// units and the background 8.
	/// </summary>
	public void LobbyMoveUp(float _speed)
	{
		if (UI_Main.localPosition.y <= -630)
			return;

		UI_Main.Translate(Vector3.down * _speed * 1 * Time.smoothDeltaTime);
		bg_main_02.Translate (Vector3.up * _speed * 0.5f * 1 * Time.smoothDeltaTime);
		
		// A frame can overshoot the limit, so UI_Main is snapped back to -630, while bg_main_02
		// keeps its last step.
		if (UI_Main.localPosition.y <= -630)
		{
			UI_Main.localPosition = Vector3.up * -630;
		}
	}
	
	/// <summary>
	/// Mirror of LobbyMoveUp: scrolls UI_Main back up toward y = 0 with the background moving the
	/// other way at half speed, and snaps UI_Main to zero when it passes.
	/// </summary>
	public void LobbyMoveDown(float _speed)
	{
		if (UI_Main.localPosition.y >= 0 )
			return;
		
		UI_Main.Translate(Vector3.up * _speed  * 1 * Time.smoothDeltaTime);
		bg_main_02.Translate (Vector3.down * _speed * 0.5f * 1 * Time.smoothDeltaTime);
		
		if (UI_Main.localPosition.y >= 0)
		{
			UI_Main.localPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Rebuilds the lobby grid from the cats of Find_RoomArray(1), filtered by _mode. Modes 0 and 1
	/// keep every cat, 2 keeps level below 5, and 3 keeps level 5 and above. Mode 4 keeps level 5
	/// and above with the same grade as the active love room's promote cat, excluding that cat
	/// itself.
	/// </summary>
	private void SetFaceGrid_2(int _mode)
	{
		// Destroy takes effect at the end of the frame, so the child count stays fixed while this
		// loop runs.
		for( int i  = 0; i < Wait_Grid_lobby.GetChildList().Count; i++ )
		{
			UnityEngine.GameObject.Destroy( Wait_Grid_lobby.GetChild(i).gameObject);
		}
		
		RoomData kCurrentRoom = CGameManager.Instance.Find_RoomArray(1);
		TableInfo_room kTableInfo = CGameManager.Instance.kTable.GetTableInfo_room(kCurrentRoom.iRoomID);
		
		int cnt = 0;
		// Modes 0 to 4 all show kWait_lobby, and any other mode leaves it unchanged.
		if( _mode == 0)	kWait_lobby.SetActive(true);
		else if( _mode == 1) kWait_lobby.SetActive(true);
		else if( _mode == 2)	kWait_lobby.SetActive(true);
		else if( _mode == 3)	kWait_lobby.SetActive(true);
		else if( _mode == 4) kWait_lobby.SetActive(true);

		// i counts occupied slots examined, not icons made, so a filtered cat still uses up one
		// pass of this loop.
		for( int i = 0; i < kCurrentRoom.iCurrentCatCnt; i++ )
		{
			while( true )
			{
				if( kCurrentRoom.iUserCatID[cnt] == 0 )
				{
					cnt++;
					// Running off the end of the slot array returns at once, before the grid is
					// re-enabled.
					if( cnt >= kCurrentRoom.iUserCatID.Length ) return;
					
					continue;
				}
				break;
			}
			

			CatSlot kCat = kDef.FindCatSlot(kCurrentRoom.iUserCatID[cnt]);
			if( _mode == 0 )
			{

			}
			else if( _mode == 1 )
			{
				
			}
			else if( _mode == 2 )
			{
				if( kCat.iLevel >= 5)
				{
					// cnt has to move before continue, or the next pass would read the same slot
					// again.
					cnt++;
					continue;
				}
			}
			else if( _mode == 3 )
			{
				if( kCat.iLevel < 5 )
				{
					cnt++;
					continue;
				}
			}
			else if( _mode == 4 )
			{
				if( kCat.iLevel < 5 )
				{
					cnt++;
					continue;
				}
				else
				{
					// Both checks read the promote cat of the love room at
					// Current_Active_LoveRoom. The second is a reference comparison against the
					// CatSlot returned by FindCatSlot.
					if( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iGrade != kCat.iGrade )
					{
						cnt++;
						continue;
					}
					else
					{
						if( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat == kCat )
						{
							cnt++;
							continue;
						}
					}
				}
			}
			
			GameObject kGo = GameObject.Instantiate(WaitFaceCatClone);
			SetWaitCatFace( kGo, kCat, _mode );
			kGo.transform.parent = Wait_Grid_lobby.transform;
			kGo.transform.localPosition = Vector3.zero;
			kGo.transform.localScale = Vector3.one;

			cnt++;
			
		}
		
		// The grid is enabled only after all icons have been added.
		Wait_Grid_lobby.enabled = true;
	}
	
	/// <summary>
	/// Shows one button and its shadow per filled scout slot, where iCatID 0 means empty, then sets
	/// each button sprite from the slot's grade. For example, grade 3 gives "img_new_cat_03".
	/// </summary>
	void SetBtnScout()
	{
		int cat_cnt = 0;
		
		if( kDef.kCatScoutArray[0].iCatID == 0 )
		{
			btn_new_01.SetActive(false);
			btn_new_shadow_01.SetActive(false);
		}
		else
		{
			btn_new_01.SetActive(true);
			cat_cnt++;
			btn_new_shadow_01.SetActive(true);
		}
		
		if( kDef.kCatScoutArray[1].iCatID == 0 )
		{
			btn_new_02.SetActive(false);
			btn_new_shadow_02.SetActive(false);
		}
		else
		{
			btn_new_02.SetActive(true);
			cat_cnt++;
			btn_new_shadow_02.SetActive(true);
		}
		
		if( kDef.kCatScoutArray[2].iCatID == 0 )
		{
			btn_new_03.SetActive(false);
			btn_new_shadow_03.SetActive(false);
		}
		else
		{
			btn_new_03.SetActive(true);
			cat_cnt++;
			btn_new_shadow_03.SetActive(true);
		}
		
		// When all three slots are empty, a new scout is requested and the method calls itself to
		// redraw the buttons from the new data.
		if( cat_cnt == 0 )
		{	
			CGame.Scout_New_Cat();
			SetBtnScout();
		}

		// These lines also run after the recursive call returns, so they set the same sprite names
		// a second time.
		btn_new_01_texture.spriteName = "img_new_cat_0" + kDef.kCatScoutArray[0].iGrade.ToString();
		btn_new_02_texture.spriteName = "img_new_cat_0" + kDef.kCatScoutArray[1].iGrade.ToString();
		btn_new_03_texture.spriteName = "img_new_cat_0" + kDef.kCatScoutArray[2].iGrade.ToString();
	}
	
	/// <summary>
	/// Rebuilds the lobby grid from a sorted list, with _Sort_01 choosing the sort keys and
	/// _Sort_02 the comparer. Modes 0 and 5 show every cat with the add button. Mode 1 shows
	/// waiting cats except status 3, and mode 2 only status 3. Mode 3 shows cats of level 5 and
	/// above that are neither at location 4 or 5 nor stopped. Mode 4 shows cats not at location 4
	/// or 5, not stopped and not the active love room's promote cat. Modes 1 to 4 swap the add
	/// button for the auto button.
	/// </summary>
	private void SetFaceGrid(int _mode,int _Sort_01,int _Sort_02)
	{
		for( int i  = 0; i < Wait_Grid_lobby.GetChildList().Count; i++ )
		{
			UnityEngine.GameObject.Destroy( Wait_Grid_lobby.GetChild(i).gameObject);
		}

		ArrayList kCatArray = null;

		
		CatSlot kCat  = null;
		
		// Scout buttons are refreshed only while the lobby view is current.
		if( iView_Current == iView_Lobby )
		{
			SetBtnScout();
		}
	
		if( iView_Current == iView_Dinner || iView_Current == iView_Estimate ) img_btn_auto_lock.SetActive(true);
		else img_btn_auto_lock.SetActive(false);
			
		switch( _mode )
		{
			case 0:
				kCatArray = GetAllCatArray(_Sort_01, _Sort_02 );
			
				for( int i = 0; i < kCatArray.Count ; i++ )
				{
					kCat = (CatSlot)kCatArray[i];

					GameObject kGo = GameObject.Instantiate(WaitFaceCatClone);
					// The name is the index in the sorted list, so in filtered modes the names can
					// skip numbers.
					kGo.name = i.ToString();
					SetWaitCatFace( kGo, kCat ,_mode);
					kGo.transform.parent = Wait_Grid_lobby.transform;
					kGo.transform.localPosition = Vector3.zero;
					kGo.transform.localScale = Vector3.one;

				}

				btn_add.SetActive(true);
				btn_auto.SetActive(false);

			break;

			case 1:
				kCatArray = GetAllWaitCatArray(_Sort_01, _Sort_02 );
				
				for( int i = 0; i < kCatArray.Count ; i++ )
				{
					kCat = (CatSlot)kCatArray[i];

					if( kCat.iCatStatus == 3 ) continue;

					GameObject kGo = GameObject.Instantiate(WaitFaceCatClone);
					kGo.name = i.ToString();
					SetWaitCatFace( kGo, kCat ,_mode);
					kGo.transform.parent = Wait_Grid_lobby.transform;
					kGo.transform.localPosition = Vector3.zero;
					kGo.transform.localScale = Vector3.one;
				}

				btn_add.SetActive(false);
				btn_auto.SetActive(true);

			break;
			
			case 2:
				kCatArray = GetAllWaitCatArray(_Sort_01, _Sort_02);
				
				for( int i = 0; i < kCatArray.Count ; i++ )
				{
					kCat = (CatSlot)kCatArray[i];
					
					if( kCat.iCatStatus != 3 ) continue;

					GameObject kGo = GameObject.Instantiate(WaitFaceCatClone);
					kGo.name = i.ToString();
					SetWaitCatFace( kGo, kCat, _mode );
					kGo.transform.parent = Wait_Grid_lobby.transform;
					kGo.transform.localPosition = Vector3.zero;
					kGo.transform.localScale = Vector3.one;
					
				}

				btn_add.SetActive(false);
				btn_auto.SetActive(true);

			break;
			
			case 3:
				kCatArray = GetAllCatArray(_Sort_01, _Sort_02 );
				
				for( int i = 0; i < kCatArray.Count ; i++ )
				{
					kCat = (CatSlot)kCatArray[i];
					if( kCat.iLevel < 5 ) continue;

					if( kCat.iLocation == 5 || kCat.iLocation == 4 || kCat.iStopCount > 0 ) continue;

					GameObject kGo = GameObject.Instantiate(WaitFaceCatClone);
					kGo.name = i.ToString();
					SetWaitCatFace( kGo, kCat , _mode );
					kGo.transform.parent = Wait_Grid_lobby.transform;
					kGo.transform.localPosition = Vector3.zero;
					kGo.transform.localScale = Vector3.one;

				}

				btn_add.SetActive(false);
				btn_auto.SetActive(true);

			break;
			
			case 4:

				int getCatCnt = 0;

				kCatArray = GetAllCatArray(_Sort_01, _Sort_02 );

				for( int i = 0; i < kCatArray.Count ; i++ )
				{
					kCat = (CatSlot)kCatArray[i];
					if( kCat.iLocation == 5 || kCat.iLocation == 4|| kCat.iStopCount > 0 ) continue;

					if( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat == kCat ) continue;

					GameObject kGo = GameObject.Instantiate(WaitFaceCatClone);
					kGo.name = i.ToString();
					SetWaitCatFace( kGo, kCat , _mode );
					kGo.transform.parent = Wait_Grid_lobby.transform;
					kGo.transform.localPosition = Vector3.zero;
					kGo.transform.localScale = Vector3.one;

					getCatCnt ++;
				}

				// An empty result only logs, and the buttons are still set and the grid enabled.
				if( getCatCnt == 0 )
				{
					print ("Zero!");
				}

				btn_add.SetActive(false);
				btn_auto.SetActive(true);
			break;
			
			case 5:

				kCatArray = GetAllCatArray(_Sort_01, _Sort_02 );

				for( int i = 0; i < kCatArray.Count ; i++ )
				{
					kCat = (CatSlot)kCatArray[i];

					GameObject kGo = GameObject.Instantiate(WaitFaceCatClone);
					// Only the first entry of the sorted list gets the new-cat animation, started
					// before its face is set.
					if( i == 0 )
					{
						kGo.GetComponent<CatFaceObject>().NewCatAni();
					}
					kGo.name = i.ToString();
					SetWaitCatFace( kGo, kCat , _mode );
					kGo.transform.parent = Wait_Grid_lobby.transform;
					kGo.transform.localPosition = Vector3.zero;
					kGo.transform.localScale = Vector3.one;

				}

				btn_add.SetActive(true);
				btn_auto.SetActive(false);

			break;
		}

		Wait_Grid_lobby.enabled = true;
	}
	
	/// <summary>
	/// Wraps every cat with iUID above 0 in an AutoSortunitClass keyed by _SortMode: 1 is UID then
	/// grade, 2 is grade then level, 3 is level then grade. It sorts with the comparer chosen by
	/// _SortMode2 and returns the CatSlots in that order, capped at kDef.GetCatCount(). Any other
	/// _SortMode adds no units, so the result is empty.
	/// </summary>
	private ArrayList GetAllCatArray(int _SortMode, int _SortMode2)
	{
		ArrayList kList = new ArrayList();
		ArrayList kFirstList = new ArrayList();
		int length = kDef.GetCatCount();
		
		for( int i = 0; i < kDef.kCatArray.Length; i++ )
		{
			if( kDef.kCatArray[i].iUID > 0 )
			{	
				switch( _SortMode )
				{
					case 1:
						kFirstList.Add(new AutoSortunitClass { m_value = kDef.kCatArray[i].iUID, m_value2 = kDef.kCatArray[i].iGrade, m_Catslot = kDef.kCatArray[i]});
					break;
					
					case 2:
						kFirstList.Add(new AutoSortunitClass { m_value = kDef.kCatArray[i].iGrade ,m_value2 = kDef.kCatArray[i].iLevel ,m_Catslot = kDef.kCatArray[i]});
					break;
					
					case 3:
						kFirstList.Add(new AutoSortunitClass { m_value = kDef.kCatArray[i].iLevel ,m_value2 = kDef.kCatArray[i].iGrade ,m_Catslot = kDef.kCatArray[i]});
					break;
				}
			}
		}
		
		// A _SortMode2 of 1 selects AutoSortunitClassCompare, and every other value selects
		// AutoSortunitClassCompare2.
		if( _SortMode2 == 1 )
		{
			if( kFirstList.Count > 0 )
			{
				kFirstList.Sort(new AutoSortunitClassCompare());

				int cnt = 0;

				foreach(AutoSortunitClass _eachUnit in kFirstList)
				{
					kList.Add( _eachUnit.m_Catslot );
					cnt++;
					// Stops once the count from GetCatCount is reached, so at most that many cats
					// are returned.
					if( cnt >= length ) break;
				}
			}
		}
		else
		{
			if( kFirstList.Count > 0 )
			{
				kFirstList.Sort(new AutoSortunitClassCompare2());

				int cnt = 0;
				
				foreach(AutoSortunitClass _eachUnit in kFirstList)
				{
					kList.Add( _eachUnit.m_Catslot );
					cnt++;
					if( cnt >= length ) break;
				}
			}
		}
		
		return kList;
	}

	/// <summary>
	/// Follows the same pipeline as GetAllCatArray, but only for cats at location 1 and with its
	/// own key table. Mode 1 is level then grade, 2 grade then level, 3 UID then grade, 4 food per
	/// hour and 5 coin per hour. Mode 6 takes only cats with iStopCount above 0, keyed by grade
	/// then level. Other modes give an empty list.
	/// </summary>
	private ArrayList GetAllWaitCatArray(int _SortMode, int _SortMode2)
	{
		ArrayList kList = new ArrayList();
		ArrayList kFirstList = new ArrayList();
		int length = kDef.GetCatCount();
		
		for( int i = 0; i < kDef.kCatArray.Length; i++ )
		{
			if( kDef.kCatArray[i].iUID > 0 )
			{

				if( kDef.kCatArray[i].iLocation != 1 ) 
					continue;

				switch( _SortMode )
				{
					case 1:
						kFirstList.Add(new AutoSortunitClass { m_value = kDef.kCatArray[i].iLevel, m_value2 = kDef.kCatArray[i].iGrade, m_Catslot = kDef.kCatArray[i]});
					break;
					
					case 2:
						kFirstList.Add(new AutoSortunitClass { m_value = kDef.kCatArray[i].iGrade ,m_value2 = kDef.kCatArray[i].iLevel ,m_Catslot = kDef.kCatArray[i]});
					break;
					
					case 3:
						kFirstList.Add(new AutoSortunitClass { m_value = kDef.kCatArray[i].iUID ,m_value2 = kDef.kCatArray[i].iGrade ,m_Catslot = kDef.kCatArray[i]});
					break;
									
					case 4:
						// Production rates need the ulong unit, so the grade is cast to ulong to
						// share that key type.
						kFirstList.Add(new AutoSortunitClass_ulong { m_value = kDef.kCatArray[i].iProduceFoodHour_Cur, m_value2 = (ulong)kDef.kCatArray[i].iGrade ,m_Catslot = kDef.kCatArray[i]});
					break;
					
					case 5:
						kFirstList.Add(new AutoSortunitClass_ulong { m_value = kDef.kCatArray[i].iProduceCoinHour_Cur, m_value2 = (ulong)kDef.kCatArray[i].iGrade ,m_Catslot = kDef.kCatArray[i]});
					break;

					case 6:
						
						// This continue applies to the for loop, so in mode 6 a cat that is not
						// stopped is skipped entirely.
						if( kDef.kCatArray[i].iStopCount <= 0 )
							continue;

						kFirstList.Add(new AutoSortunitClass { m_value = kDef.kCatArray[i].iGrade ,m_value2 = kDef.kCatArray[i].iLevel ,m_Catslot = kDef.kCatArray[i]});
					break;

				}
			}
		}

		// Modes 4 and 5 use the ulong comparer and ignore _SortMode2. In these modes the list
		// holds only AutoSortunitClass_ulong units, as the foreach cast needs, while every other
		// mode holds only AutoSortunitClass.
		if( _SortMode == 4 || _SortMode == 5 )
		{
			if( kFirstList.Count > 0 )
			{
				kFirstList.Sort(new AutoSortunitClassCompare_ulong());
				
				int cnt = 0;
				
				foreach(AutoSortunitClass_ulong _eachUnit in kFirstList)
				{
					kList.Add( _eachUnit.m_Catslot );
					cnt++;
					if( cnt >= length ) break;
				}
			}
		}
		else
		{
			if( _SortMode2 == 1 )
			{
				if( kFirstList.Count > 0 )
				{
					kFirstList.Sort(new AutoSortunitClassCompare());

					int cnt = 0;

					foreach(AutoSortunitClass _eachUnit in kFirstList)
					{
						kList.Add( _eachUnit.m_Catslot );
						cnt++;
						if( cnt >= length ) break;
					}
				}
			}
			else
			{
				if( kFirstList.Count > 0 )
				{
					kFirstList.Sort(new AutoSortunitClassCompare2());

					int cnt = 0;
					
					foreach(AutoSortunitClass _eachUnit in kFirstList)
					{
						kList.Add( _eachUnit.m_Catslot );
						cnt++;
						if( cnt >= length ) break;
					}
				}
			}
		}
		
		return kList;
	}

	/// <summary>
	/// Hands the same CatSlot to both the CCatObject and the CatFaceObject component of the clone,
	/// so the clone template must carry both.
	/// </summary>
	private void SetWaitCatFace(GameObject kGo, CatSlot kCat , int _mode)
	{
		kGo.GetComponent<CCatObject>().SetCatSlot(kCat);
		kGo.GetComponent<CatFaceObject>().SetCatFace(kCat);
	}

	/// <summary>
	/// Caches the cafe UI nodes under nGui_Root. There are three floors, each with an expansion
	/// Animation, two production effects and two timers, and each timer has a progress bar, a label
	/// and a full-bar light. There is also one expansion background per floor. Each floor supplies
	/// two consecutive slots, so floor_02's fx_make_01 and time_01 become fx_make_03 and time_03. A
	/// missing child makes the following .gameObject access throw.
	/// </summary>
	void InitCafeUI()
	{
		UI_cafe = nGui_Root.FindChild("UI_cafe");
		cafe_ui_grp = this.UI_cafe.FindChild("UI_grp");
		
		cafe_floor_01 = cafe_ui_grp.FindChild("floor_01").gameObject;
		cafe_floor_02 = cafe_ui_grp.FindChild("floor_02").gameObject;
		cafe_floor_03 = cafe_ui_grp.FindChild("floor_03").gameObject;
		
		expansion_ani_floor_01_cafe = cafe_floor_01.transform.FindChild("expansion").gameObject.GetComponent<Animation>();
		expansion_ani_floor_02_cafe = cafe_floor_02.transform.FindChild("expansion").gameObject.GetComponent<Animation>();
		expansion_ani_floor_03_cafe = cafe_floor_03.transform.FindChild("expansion").gameObject.GetComponent<Animation>();
		
		fx_make_01 = cafe_floor_01.transform.FindChild ("fx_make_01").gameObject;
		fx_make_02 = cafe_floor_01.transform.FindChild ("fx_make_02").gameObject;
		
		fx_make_03 = cafe_floor_02.transform.FindChild ("fx_make_01").gameObject;
		fx_make_04 = cafe_floor_02.transform.FindChild ("fx_make_02").gameObject;
		
		fx_make_05 = cafe_floor_03.transform.FindChild ("fx_make_01").gameObject;
		fx_make_06 = cafe_floor_03.transform.FindChild ("fx_make_02").gameObject;
		
		time_01 = cafe_floor_01.transform.FindChild ("time_01").gameObject;
		time_02 = cafe_floor_01.transform.FindChild ("time_02").gameObject;
		
		time_03 = cafe_floor_02.transform.FindChild ("time_01").gameObject;
		time_04 = cafe_floor_02.transform.FindChild ("time_02").gameObject;
		
		time_05 = cafe_floor_03.transform.FindChild ("time_01").gameObject;
		time_06 = cafe_floor_03.transform.FindChild ("time_02").gameObject;
		
		
		time_bar_01 = time_01.transform.FindChild ("bar_time").gameObject.GetComponent<UIProgressBar>();
		time_bar_02 = time_02.transform.FindChild ("bar_time").gameObject.GetComponent<UIProgressBar>();
		
		time_bar_03 = time_03.transform.FindChild ("bar_time").gameObject.GetComponent<UIProgressBar>();
		time_bar_04 = time_04.transform.FindChild ("bar_time").gameObject.GetComponent<UIProgressBar>();
		
		time_bar_05 = time_05.transform.FindChild ("bar_time").gameObject.GetComponent<UIProgressBar>();
		time_bar_06 = time_06.transform.FindChild ("bar_time").gameObject.GetComponent<UIProgressBar>();
		
		text_time_01 = time_01.transform.FindChild ("text_time").gameObject.GetComponent<UILabel>();
		text_time_02 = time_02.transform.FindChild ("text_time").gameObject.GetComponent<UILabel>();
		
		text_time_03 = time_03.transform.FindChild ("text_time").gameObject.GetComponent<UILabel>();
		text_time_04 = time_04.transform.FindChild ("text_time").gameObject.GetComponent<UILabel>();
		
		text_time_05 = time_05.transform.FindChild ("text_time").gameObject.GetComponent<UILabel>();
		text_time_06 = time_06.transform.FindChild ("text_time").gameObject.GetComponent<UILabel>();
		
		fx_time_max_01 = time_bar_01.transform.FindChild ("fx_light").gameObject;
		fx_time_max_02 = time_bar_02.transform.FindChild ("fx_light").gameObject;
		
		fx_time_max_03 = time_bar_03.transform.FindChild ("fx_light").gameObject;
		fx_time_max_04 = time_bar_04.transform.FindChild ("fx_light").gameObject;
		
		fx_time_max_05 = time_bar_05.transform.FindChild ("fx_light").gameObject;
		fx_time_max_06 = time_bar_06.transform.FindChild ("fx_light").gameObject;
		
		cafe_bg_floor_expansion_01 = UI_cafe.FindChild("bg").FindChild("bg_expansion_01").gameObject;
		cafe_bg_floor_expansion_02 = UI_cafe.FindChild("bg").FindChild("bg_expansion_02").gameObject;
		cafe_bg_floor_expansion_03 = UI_cafe.FindChild("bg").FindChild("bg_expansion_03").gameObject;
	}
	
	/// <summary>
	/// ex_floor acts as the count of floors already expanded, from 0 to 3. Backgrounds of lower
	/// floors are hidden, only the next floor's expansion button is shown, and that button's
	/// img_lock_01 child is bound to the expansion click. At 3 no button is shown.
	/// </summary>
	void SetCafeRoomEntry(int ex_floor)
	{
		
		GameObject kGo = null;
		int Entry = 0;
		int OffEntry = 0;
		
		OffEntry = 250 * (4 - ex_floor);
		
		switch(ex_floor)
		{
		case 0:
			cafe_bg_floor_expansion_01.SetActive (true);
			cafe_bg_floor_expansion_02.SetActive (true);
			cafe_bg_floor_expansion_03.SetActive (true);
			
			// The lock child is found on the button before the button is activated, and its own
			// active state is set after the switch.
			kGo = FindProduceExpansionBtn(cafe_floor_01).transform.FindChild ("img_lock_01").gameObject;
			FindProduceExpansionBtn(cafe_floor_02).SetActive(false);
			FindProduceExpansionBtn(cafe_floor_01).SetActive(true);
			FindProduceExpansionBtn(cafe_floor_03).SetActive(false);
			
			break;
		case 1:
			cafe_bg_floor_expansion_01.SetActive (false);
			cafe_bg_floor_expansion_02.SetActive (true);
			cafe_bg_floor_expansion_03.SetActive (true);
			
			FindProduceExpansionBtn(cafe_floor_01).SetActive(false);
			kGo = FindProduceExpansionBtn(cafe_floor_02).transform.FindChild ("img_lock_01").gameObject;
			FindProduceExpansionBtn(cafe_floor_02).SetActive(true);
			FindProduceExpansionBtn(cafe_floor_03).SetActive(false);
			
			break;
		case 2:
			cafe_bg_floor_expansion_01.SetActive (false);
			cafe_bg_floor_expansion_02.SetActive (false);
			cafe_bg_floor_expansion_03.SetActive (true);
			
			FindProduceExpansionBtn(cafe_floor_01).SetActive(false);
			FindProduceExpansionBtn(cafe_floor_02).SetActive(false);
			FindProduceExpansionBtn(cafe_floor_03).SetActive(true);
			
			kGo = FindProduceExpansionBtn(cafe_floor_03).transform.FindChild ("img_lock_01").gameObject;
			
			break;
		case 3:
			cafe_bg_floor_expansion_01.SetActive (false);
			cafe_bg_floor_expansion_02.SetActive (false);
			cafe_bg_floor_expansion_03.SetActive (false);
			
			FindProduceExpansionBtn(cafe_floor_01).SetActive(false);
			FindProduceExpansionBtn(cafe_floor_02).SetActive(false);
			FindProduceExpansionBtn(cafe_floor_03).SetActive(false);
			
			break;
			
		}
		
		// kGo stays null for ex_floor 3 or any value outside 0 to 3, so no handler is bound.
		if(   kGo != null  )
		{
			kGo.SetActive(true);
			
			// Removing the handler before adding it keeps a single subscription when this method
			// runs again.
			UIEventListener.Get(kGo).onClick -= this.Invoke_btn_expansion_cafe;
			UIEventListener.Get(kGo).onClick += this.Invoke_btn_expansion_cafe;
		}
	}
	
	/// <summary>
	/// Ignored while bPopup is set. Coroutine_Expansion_cafe clears it when the animation ends.
	/// </summary>
	void Invoke_btn_expansion_cafe(GameObject kGo)
	{
		if(bPopup)return;

		// Passes Expansion_direction_cafe to SetExpandPop as the action for the expansion.
		SetExpandPop(Expansion_direction_cafe);
	}
	
	void Expansion_direction_cafe()
	{
		StartCoroutine(Coroutine_Expansion_cafe());
	}
	
	/// <summary>
	/// Waits one kWait_05sec interval, then plays expansion_open on the floor picked by
	/// iActivate_number (0 to 2). Four intervals later it hides that floor's expansion background,
	/// and after four more it clears bPopup and calls InserRoomRefresh. An iActivate_number outside
	/// 0 to 2 plays and hides nothing but still clears bPopup and refreshes.
	/// </summary>
	IEnumerator Coroutine_Expansion_cafe()
	{
		
		yield return kWait_05sec;
		
		if( iActivate_number == 0 )
		{
			expansion_ani_floor_01_cafe.Play("expansion_open");
		}
		else if(iActivate_number == 1)
		{
			expansion_ani_floor_02_cafe.Play("expansion_open");
		}
		else if(iActivate_number == 2)
		{
			expansion_ani_floor_03_cafe.Play("expansion_open");
		}
		
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		
		if( iActivate_number == 0 )
		{
			cafe_bg_floor_expansion_01.SetActive (false);
		}
		else if(iActivate_number == 1)
		{
			cafe_bg_floor_expansion_02.SetActive (false);
		}
		else if(iActivate_number == 2)
		{
			cafe_bg_floor_expansion_03.SetActive (false);
		}
		
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;

		bPopup = false;
		
		InserRoomRefresh();
		
	}
	
	/// <summary>
	/// Turns off the production effect of the slot holding kCat in DinnerRoom, where slot index
	/// modulo 6 picks fx_make_01 to 06. For example, slot 7 maps to fx_make_02.
	/// </summary>
	public void CafeFxOff(CatSlot kCat)
	{

		int cnt = 0;
		
		// The loop does not stop at a match, so the last matching slot wins. A UID that is not
		// found leaves cnt at 0 and turns off fx_make_01.
		for( int i = 0; i < DinnerRoom.iUserCatID.Length; i++ )
		{
			if( DinnerRoom.iUserCatID[i] == kCat.iUID )
			{
				cnt = i;
			}
		}
		
		switch( cnt % 6 )
		{
		case 0:
			fx_make_01.SetActive(false);
			break;
		case 1:
			fx_make_02.SetActive(false);
			break;
		case 2:
			fx_make_03.SetActive(false);
			break;
		case 3:
			fx_make_04.SetActive(false);
			break;
		case 4:
			fx_make_05.SetActive(false);
			break;
		case 5:
			fx_make_06.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Plays the level-up effect on the slot holding kCat in kRoom, plus the max-level effect once
	/// the level is 5 or more, and does nothing while bZoom is set. The slot search works as in
	/// CafeFxOff: the last match wins, and no match gives slot 0.
	/// </summary>
	public void LevelUpFx(RoomData kRoom, CatSlot kCat )
	{
		
		if( bZoom ) return;
		
		int cnt = 0;
		
		for( int i = 0; i < kRoom.iUserCatID.Length; i++ )
		{
			if( kRoom.iUserCatID[i] == kCat.iUID )
			{
				cnt = i;
			}
		}
		
		StartCoroutine( Coroutine_LevelUpFx(cnt) );
		
		if( kCat.iLevel >= 5 )
		{
			LevelMaxFxOn(cnt);
		}
	}
	
	/// <summary>
	/// Slots 0 to 11 map to Cat_01 to Cat_12, and any other slot does nothing.
	/// </summary>
	void LevelMaxFxOn(int _slot_number)
	{
		if( _slot_number == 0 )
		{
			Cat_01.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 1 )
		{
			Cat_02.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 2 )
		{
			Cat_03.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 3 )
		{
			Cat_04.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 4 )
		{
			Cat_05.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 5 )
		{
			Cat_06.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 6 )
		{
			Cat_07.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 7 )
		{
			Cat_08.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 8 )
		{
			Cat_09.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 9 )
		{
			Cat_10.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 10 )
		{
			Cat_11.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
		if( _slot_number == 11 )
		{
			Cat_12.GetComponent<cCatController>().LvMaxFx_Control();
		}
		
	}
	
	/// <summary>
	/// Clones levelup_obj under the cat object for the slot (slots 0 to 11 map to Cat_01 to
	/// Cat_12), places it 0.08 units above the cat and destroys it after four kWait_05sec
	/// intervals.
	/// </summary>
	IEnumerator Coroutine_LevelUpFx(int _slot_number)
	{
		GameObject kFxLevelup = GameObject.Instantiate(levelup_obj);
		kFxLevelup.SetActive(true);
		
		Vector3 pos = new Vector3(0,0,0);
		
		if( _slot_number == 0 )
		{
			kFxLevelup.transform.parent = Cat_01.transform;
		}
		
		if( _slot_number == 1 )
		{
			kFxLevelup.transform.parent = Cat_02.transform;
		}
		
		if( _slot_number == 2 )
		{
			kFxLevelup.transform.parent = Cat_03.transform;
		}
		
		if( _slot_number == 3 )
		{
			kFxLevelup.transform.parent = Cat_04.transform;
		}
		
		if( _slot_number == 4 )
		{
			kFxLevelup.transform.parent = Cat_05.transform;
		}
		
		if( _slot_number == 5 )
		{
			kFxLevelup.transform.parent = Cat_06.transform;
		}
		
		if( _slot_number == 6 )
		{
			kFxLevelup.transform.parent = Cat_07.transform;
		}
		
		if( _slot_number == 7 )
		{
			kFxLevelup.transform.parent = Cat_08.transform;
		}
		
		if( _slot_number == 8 )
		{
			kFxLevelup.transform.parent = Cat_09.transform;
		}
		
		if( _slot_number == 9 )
		{
			kFxLevelup.transform.parent = Cat_10.transform;
		}
		
		if( _slot_number == 10 )
		{
			kFxLevelup.transform.parent = Cat_11.transform;
		}
		
		if( _slot_number == 11 )
		{
			kFxLevelup.transform.parent = Cat_12.transform;
		}
		
		// Assigning transform.parent keeps the world position, so the local position is set
		// afterward to place the effect relative to the cat. For a slot outside 0 to 11 the clone
		// has no parent, so this sets a world position.
		kFxLevelup.transform.localPosition = Vector3.zero + (Vector3.up * 0.08f);
		
		
		yield return kWait_05sec;	
		yield return kWait_05sec;	
		yield return kWait_05sec;
		yield return kWait_05sec;
		
		GameObject.Destroy( kFxLevelup );
		
	}
}
