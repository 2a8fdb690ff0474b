/*
 * Draws and edits the nine love rooms kept in kLoveRoomArray, showing them three at a time:
 * FloorStance 1, 2 or 3 maps floors 1–3, 4–6 or 7–9 onto the slot objects love_floor_01 to
 * love_floor_03. SetLoveRoom and LoveRoomRefresh call LoveFloorSet for each slot, and LoveFloorSet
 * hands each room to a drawer chosen by its iStep: 0 empty, 1 promote cat placed, 2 both cats
 * placed, 3 running with a timer, 4 complete. InsertLoveSlot and LoveRoomOutCat move rooms forward
 * or back through those steps, and then a refresh redraws them. Locked floors open through
 * SetLoveRoomEntry's lock button, then the popup, then Coroutine_Expansion_love, which reads the
 * iActivate_number count left by the last SetLoveRoom. UpdateLoveRoomDisplay rewrites only the
 * time and cost labels of rooms at step 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class _SceneMain : MonoBehaviour
{
	//팻업 끝나고 기능 호출

	// ---------- <  FUNCTION > --------- //

	//인밴을 확인하여 층을 도각을 결정하는 함수
	private void SetLoveRoomEntry(  int ex_floor  )
	{
		// ex_floor is the number of shown floors already open, from 0 to 3, because each of the
		// three LoveFloorSet calls adds 0 or 1; img_lock stays null when no lock button should get
		// a listener.
		GameObject img_lock = null;
		int low_floor = 0;
		int upper_floor = 0;

		//잠겨있는 층
		upper_floor = 1000 - 250 * ex_floor; 

		//개방된 층이 없으면 발전소는 없다.
		if(0 == ex_floor) 
		{
			// 타이머 오브젝트 모두 끄기
			LoveFloorNoExpansion(love_floor_01);
			LoveFloorNoExpansion(love_floor_02);
			LoveFloorNoExpansion(love_floor_03);

			// With nothing open, only the first slot's expansion button shows, and its lock image
			// gets the listener below.
			img_lock = FindProduceExpansionBtn(love_floor_01).transform.FindChild("img_lock_01").gameObject;
			FindProduceExpansionBtn(love_floor_01).SetActive(true);
			FindProduceExpansionBtn(love_floor_02).SetActive(false);
			FindProduceExpansionBtn(love_floor_03).SetActive(false);

		}
  		//1~3층 개방
		else if(upper_floor == 750)
		{
			// upper_floor is 1000 - 250 * ex_floor, so 750 means one floor is open. The second
			// slot's button is the next one to unlock, and slots two and three lose their floor
			// timers.
			LoveFloorNoExpansion(love_floor_02);
			LoveFloorNoExpansion(love_floor_03);

			// Only the button of the first unopened slot stays visible, so floors are unlocked in
			// order within the current view.
			FindProduceExpansionBtn(love_floor_01).SetActive(false);
			FindProduceExpansionBtn(love_floor_02).SetActive(true);
			img_lock = FindProduceExpansionBtn(love_floor_02).transform.FindChild("img_lock_01").gameObject;
			FindProduceExpansionBtn(love_floor_03).SetActive(false);
		}
		//4~6층 개방
		else if(upper_floor == 500)
		{
			LoveFloorNoExpansion(love_floor_03);

			FindProduceExpansionBtn(love_floor_01).SetActive(false);
			FindProduceExpansionBtn(love_floor_02).SetActive(false);
			FindProduceExpansionBtn(love_floor_03).SetActive(true);
			img_lock = FindProduceExpansionBtn(love_floor_03).transform.FindChild("img_lock_01").gameObject;
		}
		//7~9층 개방
		else if(upper_floor == 250)
		{
			// 250 means all three shown floors are open, so every expansion button is hidden and
			// img_lock stays null.
			FindProduceExpansionBtn(love_floor_01).SetActive(false);
			FindProduceExpansionBtn(love_floor_02).SetActive(false);
			FindProduceExpansionBtn(love_floor_03).SetActive(false);
		}

		// 확장 버튼 리스너 달기
		if(null != img_lock)
		{
			// The lock image is re-enabled on every call, because it sits under a button that may
			// have been hidden in an earlier view.
			img_lock.SetActive(true);

			// Removing the handler before adding it keeps exactly one registration, however often
			// the room is redrawn.
			UIEventListener.Get(img_lock).onClick -= Invoke_btn_expansion_love;
			UIEventListener.Get(img_lock).onClick += Invoke_btn_expansion_love;
		}
	   
	} 
 

	#region 확장 로직 : 캣닙
	/// <summary>
	/// A click is ignored while bPopup is set. Otherwise SetExpandPop is given
	/// Expansion_direction_love as its callback.
	/// </summary>
	private void Invoke_btn_expansion_love( GameObject kGo)
	{
		if (bPopup) return;
		SetExpandPop(Expansion_direction_love);
	}

	/// <summary>
	/// The callback starts the expansion animation as a coroutine, so its waits don't block the
	/// caller.
	/// </summary>
	private void Expansion_direction_love()
	{
		StartCoroutine(Coroutine_Expansion_love());
	}


	/// <summary>
	/// Opens the slot at index iActivate_number, the first locked one in the current view. For
	/// example, with two floors open the third slot's animation and background are used; with 3 no
	/// branch matches and only the waits and refresh run.
	/// </summary>
	IEnumerator Coroutine_Expansion_love()
    {
		// The first wait of kWait_05sec comes before the open animation. Four more waits follow
		// before the expansion background is hidden, and four after it, so the animation can play
		// out.
		yield return kWait_05sec;

        if(iActivate_number == 0)
        {
			expansion_ani_floor_01_love.Play("expansion_open");
        }
        else if(iActivate_number == 1)
        {
            expansion_ani_floor_02_love.Play("expansion_open");
        }
        else if (iActivate_number == 2)
        {
            expansion_ani_floor_03_love.Play("expansion_open");
        }

		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;

        // Hiding the expansion background of the same slot shows the newly opened floor under it.
        if (iActivate_number == 0)
        {
            love_bg_floor_expansion_01.SetActive(false);
        }
        else if (iActivate_number == 1)
        {
            love_bg_floor_expansion_02.SetActive(false);
        }
        else if (iActivate_number == 2)
        {
            love_bg_floor_expansion_03.SetActive(false);
        }
		
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;

		// bPopup is cleared only here, at the end of the sequence, so clicks on other expansion
		// buttons stay blocked until the animation is finished.
		bPopup = false;

		// A full refresh redraws the floors, so the new floor takes on its step-0 look.
		InserRoomRefresh();
	}
	#endregion

	//화면 갱신
	public void SetLoveRoom()
	{
		// Full redraw: cats are hidden first, because each step drawer turns on only the cat
		// objects it uses.
		print("SetLoveRoom");
		CatActiveFalse();

		// iActivate_number counts the open floors in this view and is read later by
		// Coroutine_Expansion_love to pick the slot to animate.
		iActivate_number = 0;

		// Floor numbers are 1-based; floor n is kLoveRoomArray[n - 1] and appears in slot ((n - 1)
		// % 3) + 1, so with FloorStance 2 floor 5 goes into love_floor_02.
		if(FloorStance == 1)
		{
			iActivate_number += LoveFloorSet(1  , love_floor_01);
			iActivate_number += LoveFloorSet(2  , love_floor_02);
			iActivate_number += LoveFloorSet(3  , love_floor_03);
		}
		else if(FloorStance == 2)
		{
			iActivate_number += LoveFloorSet(4  , love_floor_01);
			iActivate_number += LoveFloorSet(5  , love_floor_02);
			iActivate_number += LoveFloorSet(6  , love_floor_03);
		}
		else if(FloorStance == 3)
		{
			iActivate_number += LoveFloorSet(7  , love_floor_01);
			iActivate_number += LoveFloorSet(8  , love_floor_02);
			iActivate_number += LoveFloorSet(9  , love_floor_03);
		} 
 
		// 인밴을 비교하여 층수를 개방한다 .
		SetLoveRoomEntry( iActivate_number );

		// 우선 슬롯이 준비되면 그레이드 리스트를 준비한다.
		bool sort = false;
		// The face grid mode depends on the step of Current_Active_LoveRoom. Steps 0, 2, 3 and 4
		// use mode 3. Step 1 uses mode 4 when the promote cat's iUpgradeType isn't 1, which is the
		// case where LoveStepOne opens slot_02 for a material cat. Step 1 with iUpgradeType 1
		// calls no SetFaceGrid, so iScrollMode keeps its old value.
		if(kLoveRoomArray[Current_Active_LoveRoom].iStep == 1)
		{
			TableInfo_cat cat = CGame.kTable.GetTableInfo_cat( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID );

			//일반 고양이라면 파워업만 가능
			if(cat.iUpgradeType != 1)
			{
				sort = true;		
			}
			else
			{
				sort = false;
			}
		}
		// 보팩
		if(kLoveRoomArray[Current_Active_LoveRoom].iStep == 0)
		{
			iScrollMode = 3; // 따로
			SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
		}
		// 파워업 가능
		else if(kLoveRoomArray[Current_Active_LoveRoom].iStep == 1 && sort)
		{
			iScrollMode = 4; // 가로
			SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
		}
		// 합체 가능
		else if(kLoveRoomArray[Current_Active_LoveRoom].iStep == 2)
		{
			iScrollMode = 3; // 따로
			SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
		}
		// 파워업 준비 완료
		else if(kLoveRoomArray[Current_Active_LoveRoom].iStep == 3)
		{
			iScrollMode = 3; // 따로
			SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
		}
		// 합체 준비 완료
		else if(kLoveRoomArray[Current_Active_LoveRoom].iStep == 4)
		{
			iScrollMode = 3; // 따로
			SetFaceGrid(iScrollMode, iSortMode, iSortMode2);
		}
	}

	/// <summary>
	/// Redraws the three shown floors through LoveFloorSet only. Unlike SetLoveRoom, it doesn't
	/// hide cats first and doesn't rebuild the expansion buttons or the face grid, and the count it
	/// sums goes nowhere.
	/// </summary>
	public void LoveRoomRefresh()
	{
		int iNumber = 0;

		if(FloorStance == 1)
		{
			iNumber += LoveFloorSet(1  , love_floor_01);
			iNumber += LoveFloorSet(2  , love_floor_02);
			iNumber += LoveFloorSet(3  , love_floor_03);
		}
		else if(FloorStance == 2)
		{
			iNumber += LoveFloorSet(4  , love_floor_01);
			iNumber += LoveFloorSet(5  , love_floor_02);
			iNumber += LoveFloorSet(6  , love_floor_03);
		}
		else if(FloorStance == 3)
		{
			iNumber += LoveFloorSet(7  , love_floor_01);
			iNumber += LoveFloorSet(8  , love_floor_02);
			iNumber += LoveFloorSet(9  , love_floor_03);
		}
	}


	//캣닙을 확인하고 남은 시간을 출력하거나 성패를 출력
	public void UpdateLoveRoomDisplay()
	{
		// The array index is (FloorStance - 1) * 3 plus the slot index, and the three label pairs
		// _01 to _03 belong to the slots, so they are shared by all stances. Only rooms at step 3
		// are touched.
		if(FloorStance == 1)
		{
			// 1층
			if(kLoveRoomArray[0].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[0].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[0].LeftTime.GetRemainTime();
				// The full duration is iFusionTimeMin * 60, and the ratio uses the same unit for
				// GetRemainTime.
				int iFullTime = kGrade.iFusionTimeMin * 60;
				// The float cast keeps the fraction; integer division would give 0 for any
				// remaining time shorter than the full time.
				float fPer = iRemainTime / (float)iFullTime;
				// The cost falls with the time left and is rounded up. For example, iFusionTimeMin
				// 30 gives 1800; a remaining 600 gives fPer of about 0.333; with iFusionReduceCost
				// 100 that is 33.33, shown as 34.
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_01.text = kLoveRoomArray[0].LeftTime.GetString_remain_time();
				love_ing_text_cost_01.text = money.ToString();
			}
			//2층
			if(kLoveRoomArray[1].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[1].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[1].LeftTime.GetRemainTime();
				int iFullTime = kGrade.iFusionTimeMin * 60;
				float fPer = iRemainTime / (float)iFullTime;
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_02.text = kLoveRoomArray[1].LeftTime.GetString_remain_time();
				love_ing_text_cost_02.text = money.ToString();
			}

			// 3층
			if(kLoveRoomArray[2].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[2].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[2].LeftTime.GetRemainTime();
				int iFullTime = kGrade.iFusionTimeMin * 60;
				float fPer = iRemainTime / (float)iFullTime;
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_03.text = kLoveRoomArray[2].LeftTime.GetString_remain_time();
				love_ing_text_cost_03.text = money.ToString();
			}
		}
		else if(FloorStance == 2)
		{
			// 1층
			if(kLoveRoomArray[3].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[3].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[3].LeftTime.GetRemainTime();
				int iFullTime = kGrade.iFusionTimeMin * 60;
				float fPer = iRemainTime / (float)iFullTime;
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_01.text = kLoveRoomArray[3].LeftTime.GetString_remain_time();
				love_ing_text_cost_01.text = money.ToString();
			}
			//2층
			if(kLoveRoomArray[4].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[4].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[4].LeftTime.GetRemainTime();
				int iFullTime = kGrade.iFusionTimeMin * 60;
				float fPer = iRemainTime / (float)iFullTime;
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_02.text = kLoveRoomArray[4].LeftTime.GetString_remain_time();
				love_ing_text_cost_02.text = money.ToString();
			}

			// 3층
			if(kLoveRoomArray[5].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[5].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[5].LeftTime.GetRemainTime();
				int iFullTime = kGrade.iFusionTimeMin * 60;
				float fPer = iRemainTime / (float)iFullTime;
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_03.text = kLoveRoomArray[5].LeftTime.GetString_remain_time();
				love_ing_text_cost_03.text = money.ToString();
			}
		}
		else if(FloorStance == 3)
		{
			// 1층
			if(kLoveRoomArray[6].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[6].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[6].LeftTime.GetRemainTime();
				int iFullTime = kGrade.iFusionTimeMin * 60;
				float fPer = iRemainTime / (float)iFullTime;
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_01.text = kLoveRoomArray[6].LeftTime.GetString_remain_time();
				love_ing_text_cost_01.text = money.ToString();
			}
			//2층
			if(kLoveRoomArray[7].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[7].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[7].LeftTime.GetRemainTime();
				int iFullTime = kGrade.iFusionTimeMin * 60;
				float fPer = iRemainTime / (float)iFullTime;
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_02.text = kLoveRoomArray[7].LeftTime.GetString_remain_time();
				love_ing_text_cost_02.text = money.ToString();
			}

			// 3층
			if(kLoveRoomArray[8].iStep == 3)
			{
				int money = 0;
				TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( kLoveRoomArray[8].kPromoteCat.iGrade );
				int iRemainTime = kLoveRoomArray[8].LeftTime.GetRemainTime();
				int iFullTime = kGrade.iFusionTimeMin * 60;
				float fPer = iRemainTime / (float)iFullTime;
				money = Mathf.CeilToInt(kGrade.iFusionReduceCost * fPer );

				love_ing_text_time_03.text = kLoveRoomArray[8].LeftTime.GetString_remain_time();
				love_ing_text_cost_03.text = money.ToString();
			}
		}
	}

	/// <summary>
	/// 지워진 캣닙 등록 삭제
	/// </summary>
	/// <param name="kCat">Cat.</param>
	public void LoveRoomOutCat(CatSlot kCat)
	{
		// The loop is fixed at nine rooms, so kLoveRoomArray must hold at least nine. It stops at
		// the first room whose promote or material cat equals kCat, so only one room changes.
		for(int i=0; i < 9; i++)
		{
			// Removing the promote cat throws away the whole room, material included, and brings
			// it back to a fresh state.
			if(kLoveRoomArray[i].kPromoteCat  == kCat)
			{
				// 파워업 고양이가 슬롯에서 나가면 리프레시 시켜버린다.
				kLoveRoomArray[i] = new LoveRoom();
				// Each fresh room gets its own new CTimeUnit, the same way InsertLoveSlot resets
				// rooms.
				kLoveRoomArray[i].LeftTime = new CTimeUnit();
  
				break;
			}
			else if(kLoveRoomArray[i].kMaterialCat == kCat)
			{
				// 슬롯이 별개로 들어간 것이면 재료만 나온 것이고
				kLoveRoomArray[i].kMaterialCat = null;
				// 결합 구조였던 것들은 미결합 구조로 바꾸어 다시 기록.
				kLoveRoomArray[i].iStep--;
 
				// Removing only the material cat drops the step by one, for example from 2 (both
				// cats) to 1 (promote only), so the room asks for a material again.
				break;
			}
		}
 
		// The refresh runs even when no room held kCat.
		InserRoomRefresh();
	}

	// 캣닙 인밴 기록
	/// <summary>
	/// 캣닙 인밴 기록.
	/// </summary>
	/// <param name="Floor">Floor.</param>
	/// <param name="kCat">Cat.</param>
	/// <param name="_func">_func.</param>
	public void InsertLoveSlot( int Floor , CatSlot kCat , VoidCallbackFunction _func )
	{
		// 이동하려는 슬롯과 같으면 입력이 되면 안됨
		if( kCat.iLocation == 5)
		{
			// A cat whose iLocation is 5 is not recorded. The screen is refreshed and _func is
			// neither stored nor called.
			InserRoomRefresh();
			return;
		}    
 
		// Floor is 1-based and roomNumber indexes kLoveRoomArray.
		int roomNumber = Floor - 1;
		 
		// The callback is stored and then invoked unconditionally at the end, so _func must not be
		// null on this path.
		kVoidCallbackFunction = _func;
 
		// Current_Active_LoveRoom 이 Floor_Number
		// 입력받은 위치가 이미 제조실일 때

		if(Current_Active_LoveRoom == roomNumber)
		{
			// 입력받은데가 기본일 때
			if(kLoveRoomArray[roomNumber].iStep == 0)
			{
				// Re-selecting the active room fills it in order: at step 0 kCat becomes the
				// promote cat (step 1), at step 1 it becomes the material (step 2), and other
				// steps stay unchanged.
				kLoveRoomArray[roomNumber].kPromoteCat = kCat;          // 그냥 넣어버림
				kLoveRoomArray[roomNumber].iStep += 1;      // 스탭도 하나 이동
			}
			// 입력 받은데가 재료가 선택되었을 때
			else if(kLoveRoomArray[roomNumber].iStep == 1)
			{
				kLoveRoomArray[roomNumber].kMaterialCat = kCat;
				kLoveRoomArray[roomNumber].iStep += 1;
			}
			// 현재 위치 저장이 포인트
			Current_Active_LoveRoom = roomNumber;
		}
 
		// 입력받은 위치가 제조실이 아닐 때
		else
		{
			// 모든 제조실 배열을 돌면서
			for(int i=0; i < kLoveRoomArray.Length; i++)
			{
				// 제조실 스탭이 재료 선택중이거나, 최종 중일 때 (다른 곳에서 강화가 시작되었을 때)
				// 재료 선택중이라면 초기화
				if(kLoveRoomArray[i].iStep == 1 || kLoveRoomArray[i].iStep == 2)
				{
					// 재료 선택 중이라면 초기화..
					kLoveRoomArray[i] = new LoveRoom();
					// Choosing a different room cancels every room still in selection, at step 1
					// or 2, so at most one room is being filled at a time. Rooms at steps 0, 3 and
					// 4 are kept.
					kLoveRoomArray[i].LeftTime = new CTimeUnit();
				}
			}
			// 입력받은 # 에 강화개시 준비라면
			if(kLoveRoomArray[roomNumber].iStep == 0)
			{
				// The new room takes kCat as its promote cat only if it reads step 0 after the
				// reset loop. It still becomes the active room below in every case.
				kLoveRoomArray[roomNumber].kPromoteCat = kCat;          // 그냥 넣어버림
				kLoveRoomArray[roomNumber].iStep += 1;      // 스탭도 하나 이동
			}
			Current_Active_LoveRoom = roomNumber;
		}
 
		// 다 입력된 후 발동하는 함수 (슬롯갱신 or 파업)
		kVoidCallbackFunction.Invoke();
	}


	#region 캣닙 스탭 갱신
	// 캣닙 슬롯 설정
	private int LoveFloorSet( int _Floor , GameObject kGo)
	{
		// Returns 1 if the floor is open (within Floor_Max) and drawn, and 0 if it is locked;
		// SetLoveRoom sums these into the open count.
		int layer_number = _Floor - 1 ;

		// The floor number is pushed to the slot object first, because slots are reused for floors
		// 1–3, 4–6 and 7–9.
		CFloorObject floor  = kGo.GetComponent<CFloorObject>();
		floor.SetFloor(_Floor);

		// _Floor % 3 picks the slot's shared objects: 1 gives _01, 2 gives _02, 0 gives _03. For
		// example, floor 6 gives 0 and uses love_bg_floor_expansion_03.
		if(Floor_Max < _Floor)
		{
			// 확장된 층이 아니면 붙이지 않는다
			if( 0 == (_Floor % 3))
			{
				love_bg_floor_expansion_03.SetActive(true);
			}
			else if(1 == (_Floor % 3))
			{
				love_bg_floor_expansion_01.SetActive(true);
			}
			else if(2 == (_Floor % 3))
			{
				love_bg_floor_expansion_02.SetActive(true);
			}
			// Locked floors show no number, and their room state is never read.
			floor.text_floor.text = string.Empty;
			return 0;
		}

		// For an open floor, all three state panels are hidden first, and the case below shows the
		// one that matches.
		floor.text_floor.text = _Floor.ToString();

		GameObject love = kGo.transform.FindChild("love").gameObject;
		GameObject ing = kGo.transform.FindChild("ing").gameObject;
		GameObject complete = kGo.transform.FindChild("complete").gameObject;

		love.SetActive(false);
		ing.SetActive(false);
		complete.SetActive(false);
 
		LoveRoom room = kLoveRoomArray[layer_number];

		// Steps 0–2 clear the expansion background and curtain and draw the "love" panel. Steps 3
		// and 4 raise the curtain and draw the "ing" or "complete" panel. Any other step shows no
		// panel but still counts as open.
		switch(room.iStep)
		{
		case 0:
			if(0 == (_Floor % 3))
			{
				love_bg_floor_expansion_03.SetActive(false);
				crutain_03.SetActive(false);
			}
			else if(1 == (_Floor % 3))
			{
				love_bg_floor_expansion_01.SetActive(false);
				crutain_01.SetActive(false);
			}
			else if(2 == (_Floor % 3))
			{
				love_bg_floor_expansion_02.SetActive(false);
				crutain_02.SetActive(false);
			}

			LoveStepZero( love , room , _Floor);
			break;

		case 1:
			if(0 == (_Floor % 3))
			{
				love_bg_floor_expansion_03.SetActive(false);
				crutain_03.SetActive(false);
			}
			else if(1 == (_Floor % 3))
			{
				love_bg_floor_expansion_01.SetActive(false);
				crutain_01.SetActive(false);
			}
			else if(2 == (_Floor % 3))
			{
				love_bg_floor_expansion_02.SetActive(false);
				crutain_02.SetActive(false);
			}

			LoveStepOne( love , room , _Floor);
			break;

		case 2:
			if(0 == (_Floor % 3))
			{
				love_bg_floor_expansion_03.SetActive(false);
				crutain_03.SetActive(false);
			}
			else if(1 == (_Floor % 3))
			{
				love_bg_floor_expansion_01.SetActive(false);
				crutain_01.SetActive(false);
			}
			else if(2 == (_Floor % 3))
			{
				love_bg_floor_expansion_02.SetActive(false);
				crutain_02.SetActive(false);
			}

			LoveStepTwo( love , room , _Floor);
			break;

		// Step 3 leaves the expansion background to LoveStepThree, which turns it on.
		case 3:
			if(0 == (_Floor % 3))
			{
				crutain_03.SetActive(true);
			}
			else if(1 == (_Floor % 3))
			{
				crutain_01.SetActive(true);
			}
			else if(2 == (_Floor % 3))
			{
				crutain_02.SetActive(true);
			}

			LoveStepThree( ing ,  room , _Floor);
			break;

		case 4:
			if(0 == (_Floor % 3))
			{
				crutain_03.SetActive(true);
			}
			else if(1 == (_Floor % 3))
			{
				crutain_01.SetActive(true);
			}
			else if(2 == (_Floor % 3))
			{
				crutain_02.SetActive(true);
			}

			LoveStepFour( complete , room , _Floor);
			break;
		}
		// Any open floor counts as 1, whatever its step.
		return 1;
	}


	// 기본 상태
	private void LoveStepZero(GameObject kGo , LoveRoom _room , int _floor)
	{
		// Empty room: the NeedColider tint is reset to white, the "lengend" sibling is hidden and
		// the ready animation plays on the slot chosen by _floor % 3.
		kGo.SetActive(true);
		kGo.transform.parent.FindChild("lengend").gameObject.SetActive(false); 
		kGo.GetComponent<NeedColider>().color = Color.white;

		GameObject slot_01 = kGo.transform.FindChild("slot_01").gameObject;
		GameObject slot_02 = kGo.transform.FindChild("slot_02").gameObject;
		GameObject ready = kGo.transform.FindChild("ready").gameObject;

		if(_floor % 3 == 1)
		{
			kAniLoveFloor_01.Play("love_ready");
		}
		else if(_floor % 3 == 2)
		{
			kAniLoveFloor_02.Play("love_ready");
		}
		else if(_floor % 3 == 0)
		{
			kAniLoveFloor_03.Play("love_ready");
		}

		// Only the first drop slot is shown, waiting for a promote cat.
		slot_01.SetActive(true);        // 슬롯 1
		slot_02.SetActive(false);       // 슬록 2
		ready.SetActive(false);
	}



	// 스탬프 하나 찍혀있는 상태
	private void LoveStepOne(GameObject kGo , LoveRoom _room , int _floor)
	{
		// Draws a room holding only a promote cat. This step shows either a power-up cost with the
		// ready panel, or an open slot_02 for a material cat, depending on the cat table's
		// iUpgradeType.
		kGo.SetActive(true);

		GameObject slot_01 = kGo.transform.FindChild("slot_01").gameObject;
		GameObject slot_02 = kGo.transform.FindChild("slot_02").gameObject;
		GameObject ready = kGo.transform.FindChild("ready").gameObject;

		GameObject btn_love = ready.transform.FindChild("btn_love").gameObject;
		UISprite img_btn_love = btn_love.transform.FindChild("img_start").GetComponent<UISprite>();

		// 현재 아이템
		UILabel text_count = ready.transform.FindChild("bg_item").FindChild("text_count").GetComponent<UILabel>();
		UISprite img_item = ready.transform.FindChild("bg_item").FindChild("img_item").GetComponent<UISprite>();

		// 활성화 확률
		GameObject bg_profb = ready.transform.FindChild("bg_legend_per").gameObject;

		// All cats in this slot stand at the y of the pos_cat sibling and at z -1, and their x
		// comes from the drop slot they fill.
		float y = kGo.transform.parent.FindChild("pos_cat").position.y;

		// 레어 단계 표시
		UILabel text_ab_promote = ready.transform.FindChild("grade").FindChild("bg_star_01").FindChild("texcount").GetComponent<UILabel>();
		UILabel text_ab_material = ready.transform.FindChild("grade").FindChild("bg_star_02").FindChild("texcount").GetComponent<UILabel>();

		// The material legend icon is off at this step because no material cat exists yet.
		GameObject img_legend_promote = ready.transform.FindChild("img_legend_01").gameObject;
		GameObject img_legend_material = ready.transform.FindChild("img_legend_02").gameObject;
		img_legend_material.SetActive(false);

		GameObject cat = null;
		// The promoted cat uses the odd-numbered cat objects (floor n uses Cat_(2n-1), and floors 7
		// to 9 reuse those of floors 4 to 6); the even ones are kept for the material cat.
		switch( _floor )
		{
		case 1:
			cat = Cat_01;
			break;
		case 2:
			cat = Cat_03;
			break;
		case 3:
			cat = Cat_05;
			break;
		case 4:
		case 7:
			cat = Cat_07;
			break;
		case 5:
		case 8:
			cat = Cat_09;
			break;
		case 6:
		case 9:
			cat = Cat_11;
			break;
 
		default:
			break;
		}

		// cat is null for any _floor outside 1–9, so callers pass only valid floors.
		cat.SetActive(true);
		// 등장 사운드
		CGame.kSndManager.PlaySound(20405);

		cat.transform.position = new Vector3(slot_01.transform.position.x , y , -1);
		cat.transform.localRotation = LookFoward;
		 
		// Both CCatObject and cCatController are bound to the same CatSlot before the idle
		// animation plays.
		CCatObject cat_object = cat.GetComponent<CCatObject>();
		CatSlot cat_slot = _room.kPromoteCat;
 
		cat_object.SetCatSlot( _room.kPromoteCat );
 
		cCatController controller = cat.GetComponent<cCatController>();
 
		controller.SetCatSlot( _room.kPromoteCat );
		controller.SetDisPlayCat();
		controller.AnimationPlayNoDummy("5_0_0_0_love_idle");
 
		// slot_01 is hidden because the cat object now stands in its place.
		slot_01.SetActive(false);
 
		// The two labels show the promote grade and the next one, for example 3 and 4.
		text_ab_promote.text = cat_slot.iGrade.ToString();
		text_ab_material.text = (cat_slot.iGrade + 1).ToString();
 
		// Growth info is read with index 5 for the power-up food cost.
		TableInfo_cat table = CGame.kTable.GetTableInfo_cat( cat_slot.iCatID );
		TableInfo_growth growth_info = CGame.kTable.GetTableInfo_growth( table.iGrowthID , 5);

		// 영웅 처리
		if(table.iHero == 1)
		{
			img_legend_promote.SetActive(true);
		}
		else
		{
			img_legend_promote.SetActive(false);
		}

		// iUpgradeType 1: the ready panel shows the fruit cost, and the button shows only when
		// kDef.IsFood accepts that cost. A missing material slot and the probability are hidden.
		if(table.iUpgradeType  == 1)        // 파워업이 가능하면
		{
			ready.SetActive(true);
			slot_02.SetActive(false);       // 슬록 2
 
			bg_profb.SetActive(false);
 
			img_item.spriteName = "img_icon_fruit";
			text_count.text = CGame.ConvertToString(growth_info.iNeedCostFood);
 
			// Green with the button shown means kDef.IsFood accepted the cost; red with the button
			// hidden means it did not.
			if(kDef.IsFood(growth_info.iNeedCostFood) == true)
			{
				text_count.color = Color.green;
				img_btn_love.spriteName = "img_love_icon_powerup";
				btn_love.SetActive(true);
			}
			else
			{
				text_count.color = Color.red;
				btn_love.SetActive(false);
			}
		}
		else
		{
			// 재료 제공
			if( _room.kPromoteCat.iAttribute == 1 )
			{
				// The material icon follows the promote cat's iAttribute: 1, 2 or 3. Any other
				// value leaves the previous sprite.
				img_item.spriteName = "img_icon_light";
			}
			else if( _room.kPromoteCat.iAttribute == 2 )
			{
				img_item.spriteName = "img_icon_earth";
			}
			else if( _room.kPromoteCat.iAttribute == 3 )
			{
				img_item.spriteName = "img_icon_life";
			}
			// The label shows the promote cat's iFusionCost, coloured by kDef.IsMaterial for that
			// attribute.
			text_count.text = _room.kPromoteCat.iFusionCost.ToString();
 
			if(kDef.IsMaterial(_room.kPromoteCat.iFusionCost,_room.kPromoteCat.iAttribute) == true)
			{
				text_count.color = Color.green;
			}
			else
			{
				text_count.color = Color.red;
				btn_love.SetActive(false);
			}
 
			// The ready panel is hidden and slot_02 is shown, so a material cat can be dropped in
			// next.
			bg_profb.SetActive(true);
			slot_02.SetActive(true);
			ready.SetActive(false);
		}

		// Removing the handler before adding it keeps one handler even though this drawer runs on
		// every refresh.
		UIEventListener.Get(btn_love).onClick -= Invoke_btn_love;
		UIEventListener.Get(btn_love).onClick += Invoke_btn_love;
	}

	
	// 스탬프 두개 찍혀있는 상태
	private void LoveStepTwo(GameObject kGo , LoveRoom _room , int _floor)
	{
		// Draws a room holding both cats: the promote cat on slot_01, the material cat on slot_02,
		// the hero chance and the fusion cost.
		kGo.SetActive(true);

		GameObject slot_01 = kGo.transform.FindChild("slot_01").gameObject;
		GameObject slot_02 = kGo.transform.FindChild("slot_02").gameObject;
		GameObject ready = kGo.transform.FindChild("ready").gameObject;
 
		GameObject cat = null;
		GameObject cat_material = null;
 
		GameObject img_legend_02 = ready.transform.FindChild("img_legend_02").gameObject;

		// 레어 단계 표시
		UILabel text_ab = ready.transform.FindChild("bg_legend_per").FindChild("text_count").GetComponent<UILabel>();

		float y = kGo.transform.parent.FindChild("pos_cat").position.y;
 
		// Sound 20405 plays here and sound 20403 plays after both cats are bound.
		CGame.kSndManager.PlaySound(20405);
 
		// 고양이 개체 2개 등록
		switch(_floor)
		{
		case 1:
			cat = Cat_01;
			cat_material = Cat_02;  
			break;
		case 2:
			cat = Cat_03;
			cat_material = Cat_04;  
			break;
		case 3:
			cat = Cat_05;
			cat_material = Cat_06;  
			break;
		case 4:
		case 7:
			cat = Cat_07;
			cat_material = Cat_08;  
			break;
		case 5:
		case 8:
			cat = Cat_09;
			cat_material = Cat_10;  
			break;
		case 6:
		case 9:
			cat = Cat_11;
			cat_material = Cat_12;  
			break;
 
		default:
			break;
		}
		// Both cat objects for this floor are turned on; the same floor-to-object table is used as
		// in LoveStepOne, with the even objects for the material.
		cat.SetActive(true);
		cat_material.SetActive(true);

		// 활성화 확률 표시
		int iNumber = 0;
		// The chance is the promote grade's fHeroPer as a whole percent plus the material cat's
		// grade. For example, fHeroPer 0.25 and material grade 3 give 25 + 3 = "28%".
		TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( _room.kPromoteCat.iGrade );
		iNumber = (int)(kGrade.fHeroPer * 100) + _room.kMaterialCat.iGrade;
		text_ab.text = iNumber.ToString() + "%";

		// The cats stand at the x of their drop slots, on one y line and at z -1.
		cat.transform.position = new Vector3(slot_01.transform.position.x , y , -1);
		cat.transform.localRotation = LookFoward;

		cat_material.transform.position = new Vector3(slot_02.transform.position.x , y , -1);
		cat_material.transform.localRotation = LookFoward;
 
		// 강화 숙주
		cCatController controller = cat.GetComponent<cCatController>();
		CCatObject cat_object = cat.GetComponent<CCatObject>();
		CatSlot cat_slot = _room.kPromoteCat;
 
		cat_object.SetCatSlot( _room.kPromoteCat );
 
		controller.SetCatSlot( _room.kPromoteCat );
		controller.SetDisPlayCat();
		controller.AnimationPlayNoDummy("5_0_0_0_love_idle");
 
		// 강화 제공체
		cCatController controller_material = cat_material.GetComponent<cCatController>();
		CCatObject cat_material_object = cat_material.GetComponent<CCatObject>();
		CatSlot cat_slot_material = _room.kMaterialCat;
 
		cat_material_object.SetCatSlot( _room.kMaterialCat );
 
		controller_material.SetCatSlot( _room.kMaterialCat );
		controller_material.SetDisPlayCat();
		controller_material.AnimationPlayNoDummy("5_0_0_0_love_idle");
 
		CGame.kSndManager.PlaySound(20403);

		// Both drop slots are hidden and ready is shown, because both cats now stand in place.
		slot_01.SetActive(false);
		slot_02.SetActive(false);
		ready.SetActive(true);
 
		// 재료 부분 정보
		UILabel text_count = ready.transform.FindChild("bg_item").FindChild("text_count").GetComponent<UILabel>();
		UISprite img_item = ready.transform.FindChild("bg_item").FindChild("img_item").GetComponent<UISprite>();
		GameObject btn_love = ready.transform.FindChild("btn_love").gameObject;
		UISprite img_btn_love = btn_love.transform.FindChild("img_start").GetComponent<UISprite>();

		// The legend icon here follows the material cat's table entry, not the promote cat's.
		TableInfo_cat table = CGame.kTable.GetTableInfo_cat( cat_slot_material.iCatID );
		// 영웅 처리
		if(table.iHero == 1)
		{
			img_legend_02.SetActive(true);
		}
		else
		{
			img_legend_02.SetActive(false);
		}

		// 재료 제공
		if( _room.kPromoteCat.iAttribute == 1 )
		{
			img_item.spriteName = "img_icon_light";
		}
		else if( _room.kPromoteCat.iAttribute == 2 )
		{
			img_item.spriteName = "img_icon_earth";
		}
		else if( _room.kPromoteCat.iAttribute == 3 )
		{
			img_item.spriteName = "img_icon_life";
		}
		// The minus sign shows that this cost is spent. The colour follows kDef.IsMaterial, which
		// checks the promote cat's cost and attribute.
		text_count.text = "-" + _room.kPromoteCat.iFusionCost.ToString();

		// 선택된 고양이 재료 비용 + 소유한 재료비
		if(kDef.IsMaterial(_room.kPromoteCat.iFusionCost,_room.kPromoteCat.iAttribute) == true)
		{
			text_count.color = Color.green;
		}
		else
		{
			text_count.color = Color.red;
		}

		// Only the promote cat is passed to IsCanLove, so the button depends on that cat's cost
		// alone.
		if( true == IsCanLove(_room.kPromoteCat , null))
		{
			img_btn_love.spriteName = "img_love_icon_fusion";
			btn_love.SetActive(true);
		}
		else
		{
			btn_love.SetActive(false);
		}

		UIEventListener.Get(btn_love).onClick -= Invoke_btn_love;
		UIEventListener.Get(btn_love).onClick += Invoke_btn_love;
	}

	/// <summary>
	/// 캣닙에 고양이를 넣을 수 있는 체크 로직
	/// </summary>
	/// <returns><c>true</c>, if can love was ised, <c>false</c> otherwise.</returns>
	/// <param name="kCat_01">Cat kCat_01.</param>
	/// <param name="kCat_02">Cat kCat_02.</param>
	private bool IsCanLove(CatSlot kCat_01 , CatSlot kCat_02 = null)
	{
		// Returns true only when, for each attribute 1, 2 and 3, the summed iFusionCost of the
		// given cats is at most kDef.iMaterial_01, _02 or _03.
		bool material_1 = false;
		bool material_2 = false;
		bool material_3 = false;
  
		bool ret = false;

		// Sums are kept per attribute as ulong. A cat whose iAttribute isn't 1, 2 or 3 adds
		// nothing.
		ulong sum_material_1 = 0;
		ulong sum_material_2 = 0;
		ulong sum_material_3 = 0;

		// 두 고양이 재료 총량 계산
		if(kCat_01.iAttribute == 1)
		{
			sum_material_1 += kCat_01.iFusionCost;
		}
		else if(kCat_01.iAttribute == 2)
		{
			sum_material_2 += kCat_01.iFusionCost;
		}
		else if(kCat_01.iAttribute == 3)
		{
			sum_material_3 += kCat_01.iFusionCost;
		}

		// 재료쪽에 아무 고양이도 안들어있으면 ( 파워업 )
		if(kCat_02 == null)
		{
			// 파워업 가능 체크
		}
		// 강화개시 체크
		else
		{
			// With a second cat, costs of the same attribute add up. For example, attribute 2
			// costs 50 and 30 give 80, which must not exceed kDef.iMaterial_02.
			if(kCat_02.iAttribute == 1)
			{
				sum_material_1 += kCat_02.iFusionCost;
			}
			else if(kCat_02.iAttribute == 2)
			{
				sum_material_2 += kCat_02.iFusionCost;
			}
			else if(kCat_02.iAttribute == 3)
			{
				sum_material_3 += kCat_02.iFusionCost;
			}
		}

		// 파워업 혹은 합체 가능 체크
		if(sum_material_1 <= kDef.iMaterial_01)
		{
			// An attribute that no cat uses keeps a sum of 0.
			material_1 = true;
		}
		else
		{
			material_1 = false;
		}

		if( sum_material_2 <= kDef.iMaterial_02)
		{
			material_2 = true;
		}
		else
		{
			material_2 = false;
		}
 
		if( sum_material_3 <= kDef.iMaterial_03)
		{
			material_3 = true;
		}
		else
		{
			material_3 = false;
		}

		// One attribute over its limit is enough to return false.
		if( material_1 && material_2 && material_3 )
		{
			ret = true;
		}

		return ret;
	}

	/// <summary>
	/// 캣닙 도구 성공하면 나오는 화면
	/// </summary>
	/// <param name="kGo">Go.</param>
	/// <param name="_room">_room.</param>
	/// <param name="floor">Floor.</param>
	private void LoveStepThree( GameObject kGo , LoveRoom _room , int floor)
	{
		// Draws the "ing" panel of a running room: the faces of both cats, the action icon and the
		// same hero chance as LoveStepTwo.
		kGo.SetActive(true);

		UISprite img_icon = kGo.transform.FindChild("img_icon").GetComponent<UISprite>();
		CatFaceObject cat_01_face = kGo.transform.FindChild("pos_face_01").FindChild("face_cat").GetComponent<CatFaceObject>();
		CatFaceObject cat_02_face = kGo.transform.FindChild("pos_face_02").FindChild("face_cat").GetComponent<CatFaceObject>();

		UILabel text_ab = kGo.transform.FindChild("bg_legend_per").FindChild("text_count").GetComponent<UILabel>();
		
		// 캣닙 인밴에서 호출 되는 것이기 때문에 문제 없다.
		cat_01_face.SetCatFace( _room.kPromoteCat );
		cat_02_face.SetCatFace( _room.kMaterialCat );

		// 액션 구분
		if(_room.iPromoteMode == 1)
		{
			// iPromoteMode 1 shows the power-up icon and 2 the fusion icon. Other values leave the
			// sprite unchanged.
			img_icon.spriteName = "img_love_icon_powerup";
		}
		else if(_room.iPromoteMode == 2)
		{
			img_icon.spriteName = "img_love_icon_fusion";
		}

		// The expansion background of this floor's slot is turned back on while the room runs.
		if(floor % 3 == 1)
		{
			love_bg_floor_expansion_01.SetActive(true);
		}
		else if(floor % 3 == 2)
		{
			love_bg_floor_expansion_02.SetActive(true);
		}
		else if(floor % 3 == 0)
		{
			love_bg_floor_expansion_03.SetActive(true);
		}

		// 활성화 확률 표시
		int iNumber = 0;
		// Same formula as LoveStepTwo, for example fHeroPer 0.25 with material grade 3 gives
		// "28%".
		TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade( _room.kPromoteCat.iGrade );
		iNumber = (int)(kGrade.fHeroPer * 100) + _room.kMaterialCat.iGrade;
		text_ab.text = iNumber.ToString() + "%";
	}
	#endregion
}
