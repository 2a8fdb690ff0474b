/*
 * Runs the love room fusion flow for the rooms in kLoveRoomArray, always acting on the one at
 * Current_Active_LoveRoom. A button handler checks the pair and asks for confirmation when either
 * cat is a hero. LovePowerUp or LoveRankUp then charges the cost, starts a timer and sets iStep to
 * 3. At load, AwakeLoveRoom rebuilds the rooms from each promote cat's stored finish time and sets
 * step 4 once that time has passed. Each Finish method acts only on its expected step, changes or
 * replaces the cat, resets the room to step 0 and passes the shown cat object to
 * Coroutine_LoveEnd, which plays the reward, rebuilds the lobby list, saves and may open the new
 * cat popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class _SceneMain : MonoBehaviour 
{
	/// <summary>
	/// Completes a promotion that sits at iStep 1, with no timer involved. The cat moves to the
	/// next table ID (iCatID + 1), restarts at level 1 with zero experience and takes that entry's
	/// two skills. The material cat is not kicked here, and bLoveEnd_InfoPopup is not set, so no
	/// info popup follows.
	/// </summary>
	private void Finish_Fusion_powerup_step_2()
	{
		if (kLoveRoomArray[Current_Active_LoveRoom].iStep != 1)
			return;

		TableInfo_cat kPromoteCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID);
		// Both table rows are read before iCatID is incremented below; after the increment the
		// slot already holds the ID that kPromoteNextCat describes.
		TableInfo_cat kPromoteNextCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID+1);
		int iCount = 1;

		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID++;
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iLevel = 1;
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iExp_Cur = 0;
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iSkill_01 = kPromoteNextCat.iSkill_01;
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iSkill_02 = kPromoteNextCat.iSkill_02;
		
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.UpdateCat();

		// For a hero entry, parts 03 to 06 get models from iModelID + 3 through + 6. iCount goes
		// from 1 to 3 by the two increments, and each post-increment then yields 3, 4, 5 and 6;
		// with iModelID 500 the lookups are 503, 504, 505 and 506.
		if (kPromoteNextCat.iHero >= 1)
		{
			iCount++;
			iCount++;
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_03 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(kPromoteNextCat.iModelID+iCount++));
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_04 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(kPromoteNextCat.iModelID+iCount++));
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_05 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(kPromoteNextCat.iModelID+iCount++));
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_06 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(kPromoteNextCat.iModelID+iCount++));
		}

		// Step 0 marks the room idle, so neither Finish guard (step 1 or 4) matches it again.
		kLoveRoomArray[Current_Active_LoveRoom].iStep = 0;
		CGame.InsertWaitRoom( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat );

		GameObject kAniCatObj = null;
		cCatController kAniCat = null;
		CatSlot kCatSlot = null;

		kCatSlot = kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat;

		// Room index modulo 3 picks the floor: rooms 0 and 3 use floor 01, rooms 1 and 4 floor 02,
		// rooms 2 and 5 floor 03. An index below 3 chooses Cat_01/03/05, otherwise Cat_07/09/11.
		if (Current_Active_LoveRoom % 3 == 0)
		{
			kAniLoveFloor_01.Play("love_end_powerup");

			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_01;
			else
				kAniCatObj = Cat_07;

			Cat_02.SetActive(false);
			kAniCatObj.SetActive(true);
			kAniCat = kAniCatObj.GetComponent<cCatController>();

			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();

			// The cat is placed at the floor's pos_cat child, shifted 0.2 units along negative z.
			kAniCat.transform.position = kAniLoveFloor_01.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");

			love_up_01.gameObject.SetActive(true);
			love_up_01.Play("love_up_01");

			love_bg_floor_expansion_01.SetActive(false);
		}
		else if (Current_Active_LoveRoom % 3 == 1)
		{
			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_03;
			else
				kAniCatObj = Cat_09;

			Cat_04.SetActive(false);
			kAniCatObj.SetActive(true);
			kAniLoveFloor_02.Play("love_end_powerup");
			kAniCat = kAniCatObj.GetComponent<cCatController>();

			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();

			kAniCat.transform.position = kAniLoveFloor_02.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");

			love_up_02.gameObject.SetActive(true);
			love_up_02.Play("love_up_01");

			love_bg_floor_expansion_02.SetActive(false);
		}
		else if (Current_Active_LoveRoom % 3 == 2)
		{
			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_05;
			else
				kAniCatObj = Cat_11;

			Cat_06.SetActive(false);
			kAniCatObj.SetActive(true);
			kAniLoveFloor_03.Play("love_end_powerup");
			kAniCat = kAniCatObj.GetComponent<cCatController>();

			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();

			kAniCat.transform.position = kAniLoveFloor_03.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");

			love_up_03.gameObject.SetActive(true);
			love_up_03.Play("love_up_01");

			love_bg_floor_expansion_03.SetActive(false);
		}

		// Coroutine_LoveEnd reads the slot back from this object's cCatController, so SetCatSlot
		// above must run before it starts.
		StartCoroutine( Coroutine_LoveEnd(kAniCatObj) );
	}

	/// <summary>
	/// Completes a timed power-up once the room has reached iStep 4. One model part may change,
	/// then the cat moves to the next table ID as in the step 2 path. The material cat is kicked
	/// and this room's quest success counter is cleared.
	/// </summary>
	private void Finish_Fusion_powerup()
	{
		if (kLoveRoomArray[Current_Active_LoveRoom].iStep != 4)
			return;

		TableInfo_cat kPromoteCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID);
		TableInfo_cat kPromoteNextCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID+1);
		TableInfo_skill kSkillCat = null;

		// The last digit of iNewLook picks which model part gets a new model. For example,
		// iNextLook 4 plus iModelID 300 gives 304, so iModelID_04 is replaced; digits 0 and 7 to 9
		// change no part.
		int iNewLook = kPromoteCat.iNextLook + kPromoteNextCat.iModelID;

		if (iNewLook % 10 == 0)
		{
		}
		else if (iNewLook % 10 == 1)
		{
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_01 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(iNewLook));
		}
		else if (iNewLook % 10 == 2)
		{
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_02 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(iNewLook));
		}
		else if (iNewLook % 10 == 3)
		{
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_03 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(iNewLook));
		}
		else if (iNewLook % 10 == 4)
		{
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_04 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(iNewLook));
		}
		else if (iNewLook % 10 == 5)
		{
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_05 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(iNewLook));
		}
		else if (iNewLook % 10 == 6)
		{
			// Only digit 6 also requests the info popup at the end of Coroutine_LoveEnd, and
			// writes the head colour into iModelID_07 after part 06 is set, since SetHeadColor
			// receives the whole slot.
			bLoveEnd_InfoPopup = true;
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_06 = kDef.SelectModelID(CGame.kTable.GetTableInfo_cast_model_array(iNewLook));
			kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iModelID_07 = kDef.SetHeadColor(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat);
		}

		// The table rows were read before this increment, so kPromoteNextCat describes the ID the
		// cat now holds.
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID++;
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iLevel = 1;
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iExp_Cur = 0;
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iSkill_01 = kPromoteNextCat.iSkill_01;
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iSkill_02 = kPromoteNextCat.iSkill_02;

		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.UpdateCat();

		int _iSuccessCount = 0;
		// Quest counters are numbered from 1: room index 0 reads and clears iSucess_Quest_01,
		// index 5 iSucess_Quest_06, and any other index touches none.
		switch(Current_Active_LoveRoom+1)
		{
		case 1: _iSuccessCount = kDef.iSucess_Quest_01; break;
		case 2: _iSuccessCount = kDef.iSucess_Quest_02; break;
		case 3: _iSuccessCount = kDef.iSucess_Quest_03; break;
		case 4: _iSuccessCount = kDef.iSucess_Quest_04; break;
		case 5: _iSuccessCount = kDef.iSucess_Quest_05; break;
		case 6: _iSuccessCount = kDef.iSucess_Quest_06; break;
		}

		switch(Current_Active_LoveRoom+1)
		{
		case 1:		kDef.iSucess_Quest_01 = 0;		break;
		case 2:		kDef.iSucess_Quest_02 = 0;		break;
		case 3:		kDef.iSucess_Quest_03 = 0;		break;
		case 4:		kDef.iSucess_Quest_04 = 0;		break;
		case 5:		kDef.iSucess_Quest_05 = 0;		break;
		case 6:		kDef.iSucess_Quest_06 = 0;		break;
		}

		// Only the material cat is removed; the promote cat, now fully updated, goes back to the
		// wait room.
		kDef.KickCat(kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat);

		kLoveRoomArray[Current_Active_LoveRoom].iStep = 0;

		CGame.InsertWaitRoom( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat );

		GameObject kAniCatObj = null;
		cCatController kAniCat = null;
		CatSlot kCatSlot = null;
		
		kCatSlot = kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat;
		
		print("Current_Active_LoveRoom");
		if (Current_Active_LoveRoom % 3 == 0)
		{
			kAniLoveFloor_01.Play("love_end");

			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_01;
			else
				kAniCatObj = Cat_07;

			Cat_02.SetActive(false);
			kAniCatObj.SetActive(true);
			kAniCat = kAniCatObj.GetComponent<cCatController>();
			
			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();
			
			kAniCat.transform.position = kAniLoveFloor_01.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");
			
			love_bg_floor_expansion_01.SetActive(false);

			love_up_01.gameObject.SetActive(true);
			// Timed endings play love_up_02 on the effect, while the step 2 path plays love_up_01.
			love_up_01.Play("love_up_02");
		}
		else if (Current_Active_LoveRoom % 3 == 1)
		{
			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_03;
			else
				kAniCatObj = Cat_09;

			Cat_04.SetActive(false);
			kAniCatObj.SetActive(true);
			kAniLoveFloor_02.Play("love_end");
			kAniCat = kAniCatObj.GetComponent<cCatController>();
			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();
			
			kAniCat.transform.position = kAniLoveFloor_02.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");
			
			love_bg_floor_expansion_02.SetActive(false);

			love_up_02.gameObject.SetActive(true);
			love_up_02.Play("love_up_02");
		}
		else if (Current_Active_LoveRoom % 3 == 2)
		{
			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_05;
			else
				kAniCatObj = Cat_11;

			Cat_06.SetActive(false);
			kAniCatObj.SetActive(true);
			kAniLoveFloor_03.Play("love_end");
			kAniCat = kAniCatObj.GetComponent<cCatController>();
			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();
			
			kAniCat.transform.position = kAniLoveFloor_03.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");
			
			love_bg_floor_expansion_03.SetActive(false);

			love_up_03.gameObject.SetActive(true);
			love_up_03.Play("love_up_02");
		}

		StartCoroutine( Coroutine_LoveEnd(kAniCatObj) );
	}

	/// <summary>
	/// Completes a timed rank-up at iStep 4 by replacing both cats with one newly created cat of
	/// the next grade, which may roll a hero look.
	/// </summary>
	private void Finish_Fusion_rankup()
	{
		if (kLoveRoomArray[Current_Active_LoveRoom].iStep != 4)
			return;

		// Integer Random.Range excludes the maximum, so iRandom runs 0 to 99 and iHeroRate acts as
		// a percent. fHeroPer 0.05 with a hero material of grade 3 gives 5 + 3*2 = 11, an 11 in
		// 100 chance; a non-hero material of grade 3 gives 8.
		int iRandom = UnityEngine.Random.Range(0, 100);
		int iHeroRate = 0;
		TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iGrade);
		TableInfo_cat kMaterialCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.iCatID);
		
		if (kMaterialCat.iHero == 1)
			iHeroRate = (int)(kGrade.fHeroPer * 100f) + kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.iGrade * 2;
		else
			iHeroRate = (int)(kGrade.fHeroPer * 100f) + kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.iGrade;
		
		TableInfo_skill kSkillCat = null;
		int iLookID = 0;
		
		// The look ID is (promote grade + 1) * 1000 plus a random 1 to 3, plus 100 on a hero roll:
		// grade 2 gives 3001 to 3003, or 3101 to 3103.
		if ( iRandom < iHeroRate )
		{
			iLookID = ( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iGrade + 1 ) * 1000 + UnityEngine.Random.Range(1, 4) + 100;
		}
		else
		{
			iLookID = ( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iGrade + 1 ) * 1000 + UnityEngine.Random.Range(1, 4);
		}
		
		TableInfo_cat kPromoteCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID);
		// The promote cat's hero flag is captured before that cat is kicked below, and later
		// compared with the new cat's flag to choose the floor animation.
		int iPromoteCatHero = kPromoteCat.iHero;
		
		// The look ID selects a param table array, one cat ID is chosen from it, and a fresh
		// CatSlot is created for that ID.
		CatSlot kNew = kDef.CreateCat(CGame.SelectCatID_ParamTable(CGame.kTable.GetTableInfo_cast_param_array(iLookID)));
		
		int _iSuccessCount = 0;
		switch(Current_Active_LoveRoom+1)
		{
		case 1: _iSuccessCount = kDef.iSucess_Quest_01; break;
		case 2: _iSuccessCount = kDef.iSucess_Quest_02; break;
		case 3: _iSuccessCount = kDef.iSucess_Quest_03; break;
		case 4: _iSuccessCount = kDef.iSucess_Quest_04; break;
		case 5: _iSuccessCount = kDef.iSucess_Quest_05; break;
		case 6: _iSuccessCount = kDef.iSucess_Quest_06; break;
		}

		switch(Current_Active_LoveRoom+1)
		{
		case 1:		kDef.iSucess_Quest_01 = 0;		break;
		case 2:		kDef.iSucess_Quest_02 = 0;		break;
		case 3:		kDef.iSucess_Quest_03 = 0;		break;
		case 4:		kDef.iSucess_Quest_04 = 0;		break;
		case 5:		kDef.iSucess_Quest_05 = 0;		break;
		case 6:		kDef.iSucess_Quest_06 = 0;		break;
		}

		TableInfo_cat kNewCat = CGame.kTable.GetTableInfo_cat(kNew.iCatID);
		int iNewCatHero = kNewCat.iHero;

		// Pre-increment gives the new cat the next unique ID: with iLastCatID 40 the cat gets 41
		// and the counter also becomes 41. The cat is added to the array before the two source
		// cats are kicked.
		kNew.iUID = ++kDef.iLastCatID;

		kDef.InsertCatArray(kNew);
		// 고양이 일단 지운다.
		kDef.KickCat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat);
		kDef.KickCat(kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat);
		
		kLoveRoomArray[Current_Active_LoveRoom].iStep = 0;
		
		CGame.InsertWaitRoom(kNew);
		
		GameObject kAniCatObj = null;
		cCatController kAniCat = null;
		CatSlot kCatSlot = null;
		
		kCatSlot = kNew;
		
		print("Current_Active_LoveRoom");
		if (Current_Active_LoveRoom % 3 == 0)
		{
			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_01;
			else
				kAniCatObj = Cat_07;

			kAniCatObj.SetActive(true);
			Cat_02.SetActive(false);

			// love_end_legend plays only when a non-hero promote cat (iHero 0) yields a new cat
			// with iHero exactly 1; every other pairing plays love_end.
			if (iPromoteCatHero == 0 && iNewCatHero == 1)
			{
				kAniLoveFloor_01.Play("love_end_legend");
			}
			else
			{
				kAniLoveFloor_01.Play("love_end");
			}

			kAniCat = kAniCatObj.GetComponent<cCatController>();
			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();
			
			kAniCat.transform.position = kAniLoveFloor_01.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");
			
			love_bg_floor_expansion_01.SetActive(false);

			love_up_01.gameObject.SetActive(true);
			love_up_01.Play("love_up_02");
		}
		else if (Current_Active_LoveRoom % 3 == 1)
		{
			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_03;
			else
				kAniCatObj = Cat_09;

			kAniCatObj.SetActive(true);
			Cat_04.SetActive(false);

			if (iPromoteCatHero == 0 && iNewCatHero == 1)
			{
				kAniLoveFloor_02.Play("love_end_legend");
			}
			else
			{
			kAniLoveFloor_02.Play("love_end");
			}

			kAniCat = kAniCatObj.GetComponent<cCatController>();
			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();
			
			kAniCat.transform.position = kAniLoveFloor_02.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");
			
			love_bg_floor_expansion_02.SetActive(false);

			love_up_02.gameObject.SetActive(true);
			love_up_02.Play("love_up_02");
		}
		else if (Current_Active_LoveRoom % 3 == 2)
		{
			if (Current_Active_LoveRoom < 3)
				kAniCatObj = Cat_05;
			else
				kAniCatObj = Cat_11;

			kAniCatObj.SetActive(true);
			Cat_06.SetActive(false);

			if (iPromoteCatHero == 0 && iNewCatHero == 1)
			{
				kAniLoveFloor_03.Play("love_end_legend");
			}
			else
			{
			kAniLoveFloor_03.Play("love_end");
			}

			kAniCat = kAniCatObj.GetComponent<cCatController>();
			kAniCat.SetCatSlot(kCatSlot);
			kAniCat.SetDisPlayCat();
			
			kAniCat.transform.position = kAniLoveFloor_03.transform.FindChild("pos_cat").position + Vector3.back*0.2f;
			kAniCat.AnimationPlayNoDummy("5_0_0_0_love_complete_01");
			
			love_bg_floor_expansion_03.SetActive(false);

			love_up_03.gameObject.SetActive(true);
			love_up_03.Play("love_up_02");
		}
		
		// Every rank-up asks Coroutine_LoveEnd to open the new cat info popup.
		bLoveEnd_InfoPopup = true;
		StartCoroutine( Coroutine_LoveEnd(kAniCatObj) );
	}

	/// <summary>
	/// Shared ending for all Finish methods. bPopup stays true through eight half-second waits
	/// (about four seconds). Then the shown cat is hidden, the lobby list is rebuilt with this cat
	/// first, data is auto-saved and the rooms are refreshed. About 1.5 seconds later the love_up
	/// effects are hidden and the info popup opens if one was requested.
	/// </summary>
	IEnumerator Coroutine_LoveEnd(GameObject kCatObj)
	{
		bPopup = true;		// 시간 끌기
		
		CatSlot kCatSlot = kCatObj.GetComponent<cCatController>().GetCatSlot();

		// iLargestGrade only grows: it takes the result cat's grade only when that grade is
		// higher.
		if (kDef.iLargestGrade < kCatSlot.iGrade)
			kDef.iLargestGrade = kCatSlot.iGrade;

		CGame.kSndManager.PlaySound( (int)eSound.BATTLE_WIN );	// 승리

		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		
		kCatObj.SetActive(false);
		
		bPopup = false;		// 다시 OK
		
		SetSortNewCat( kCatSlot );

		CGame.AutoSaveCloudData();
		LoveRoomRefresh();

		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;

		love_up_01.gameObject.SetActive(false);
		love_up_02.gameObject.SetActive(false);
		love_up_03.gameObject.SetActive(false);

		// The flag is cleared before the popup opens, so a later ending that does not set it will
		// not show the popup again.
		if (bLoveEnd_InfoPopup)
		{
			bLoveEnd_InfoPopup = false;
			SetCatInfoPopup_GetNew(kCatSlot);
		}
	}

	/// <summary>
	/// Rebuilds the lobby wait grid with kCat pinned first and marked by NewCatAni; the other cats
	/// follow GetAllCatArray's order for the current sort modes.
	/// </summary>
	void SetSortNewCat(CatSlot kCat)
	{
		for (int i=0; i<Wait_Grid_lobby.GetChildList().Count; ++i)
		{
			Destroy( Wait_Grid_lobby.GetChild(i).gameObject );
		}

		ArrayList kTotalCatArray = null;

		CatSlot kUserCat = null;
		
		kTotalCatArray = GetAllCatArray(iSortMode, iSortMode2);

		// Remove then Insert(0) moves the cat to the front; if the cat was not in the list, Remove
		// does nothing and the cat is still added first.
		kTotalCatArray.Remove(kCat);
		kTotalCatArray.Insert(0, kCat);
		
		for (int i=0; i<kTotalCatArray.Count; ++i)
		{
			kUserCat = (CatSlot)kTotalCatArray[i];

			// Index 0 is always shown; any other cat is skipped when below level 5, at location 4
			// or 5, or with iStopCount above 0.
			if (i == 0)
			{
			}
			else
			{
				if (kUserCat.iLevel < 5)
					continue;

				if (kUserCat.iLocation == 4 || kUserCat.iLocation == 5 || kUserCat.iStopCount > 0)
					continue;
			}
				
			GameObject kAO = Instantiate( WaitFaceCatClone );
			// The name is the position in the sorted list, so skipped cats leave gaps such as 0,
			// 2, 5.
			kAO.name = i.ToString();

			if (i == 0)
			{
				kAO.GetComponent<CatFaceObject>().NewCatAni();
			}
			
			SetWaitCatFace(kAO, kUserCat, iScrollMode);
			
			kAO.transform.parent = Wait_Grid_lobby.transform;
			kAO.transform.localPosition = Vector3.zero;	// 위치 비슷하게 셋팅
			kAO.transform.localScale = Vector3.one;		// 위치 비슷하게 셋팅
		}
		
		Wait_Grid_lobby.enabled = true;
	}

	// 러브콜 버튼 클릭
	void Invoke_btn_love_power_up(GameObject kGo)
	{
		// Ignored while bDoubleTouch is set or while this room is already counting down at step 3.
		if (bDoubleTouch == true)
			return;

		if (kLoveRoomArray[Current_Active_LoveRoom].iStep == 3)
			return;

		CGame.kSndManager.PlaySound( (int)eSound.BATTLE_READY );	// 준비
		
		// IsCanLove is given only the promote cat; on failure a system message is shown and
		// nothing is charged.
		if ( IsCanLove(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat) == false)
		{
			CGame.DisplaySystemPop( CGame.GetText(100005) );
			return;
		}

		TableInfo_cat _kPromoteCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID);
		TableInfo_cat _kMaterialCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.iCatID);
		
		// If either cat is a hero, LovePowerUp runs only after the player confirms the yes/no
		// popup; otherwise it runs at once.
		if (_kPromoteCat.iHero != 0 || _kMaterialCat.iHero != 0)
		{
			SetPopup_YesNo(popup_love, CGame.GetText(400066), LovePowerUp);
		}
		else
		{
			LovePowerUp();
		}
	}

	/// <summary>
	/// Starts a timed power-up. CGame.InsertRoom is called for both cats with 5 and the room number
	/// (index + 1). The finish time is stored on each cat as a DateTime string, which AwakeLoveRoom
	/// parses to restore the timer.
	/// </summary>
	void LovePowerUp()
	{
		CGame.InsertRoom(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat, 5, Current_Active_LoveRoom+1);
		CGame.InsertRoom(kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat, 5, Current_Active_LoveRoom+1);

		TableInfo_cat kCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID);
		// The fusion time comes from the promote cat's table grade: with iFusionTimeMin 30 the
		// finish time is now plus 30 minutes and the timer gets 1800 seconds.
		TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade(kCat.iGrade);
		
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.sEstimatedTimeLeft = DateTime.Now.AddMinutes(kGrade.iFusionTimeMin).ToString();	// 얼마 안 남았어용
		kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.sEstimatedTimeLeft = DateTime.Now.AddMinutes(kGrade.iFusionTimeMin).ToString();	// 얼마 안 남았어용
		
		kLoveRoomArray[Current_Active_LoveRoom].LeftTime.CreateTime( kGrade.iFusionTimeMin * 60 );
		
		// iPromoteMode 1 marks a power-up (LoveRankUp writes 2), and iStep 3 makes both buttons
		// return early. The mode is also copied onto each cat as iLoveMode, from which
		// AwakeLoveRoom restores iPromoteMode.
		kLoveRoomArray[Current_Active_LoveRoom].iPromoteMode = 1;
		kLoveRoomArray[Current_Active_LoveRoom].iStep = 3;
		
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iLoveMode = 1;
		kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.iLoveMode = 1;
		
		// The amount charged is the promote cat's iFusionCost.
		CGame.MoneyExpand( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iFusionCost, kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iAttribute + 3 );
		
		ani_popup.Play("popup_off");
		CGame.kSndManager.PlaySound( (int)eSound.OPTION_ICON );
		ani_popup_grp.Play("popup_off_active_love");
		
		StartCoroutine( Coroutine_LoveStep3Ani() );
	}

	/// <summary>
	/// Same guards and hero confirmation as the power-up button, leading to LoveRankUp instead.
	/// </summary>
	void Invoke_btn_love_fusioin(GameObject kGo)
	{
		if (bDoubleTouch == true)
			return;

		if (kLoveRoomArray[Current_Active_LoveRoom].iStep == 3)
			return;
		
		CGame.kSndManager.PlaySound( (int)eSound.BATTLE_READY );	// 준비
		
		if ( IsCanLove(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat) == false )
		{
			CGame.DisplaySystemPop( CGame.GetText(100005) );
			return;
		}

		TableInfo_cat _kPromoteCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID);
		TableInfo_cat _kMaterialCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.iCatID);
		
		if (_kPromoteCat.iHero != 0 || _kMaterialCat.iHero != 0)
		{
			SetPopup_YesNo(popup_love, CGame.GetText(400066), LoveRankUp);
		}
		else
		{
			LoveRankUp();
		}
	}

	/// <summary>
	/// Matches LovePowerUp except that it writes mode 2 and plays the click sound before the
	/// popup-off animations.
	/// </summary>
	void LoveRankUp()
	{
		CGame.InsertRoom(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat, 5, Current_Active_LoveRoom+1);
		CGame.InsertRoom(kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat, 5, Current_Active_LoveRoom+1);
		
		TableInfo_cat kCat = CGame.kTable.GetTableInfo_cat(kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iCatID);
		TableInfo_grade kGrade = CGame.kTable.GetTableInfo_grade(kCat.iGrade);
		
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.sEstimatedTimeLeft = DateTime.Now.AddMinutes(kGrade.iFusionTimeMin).ToString();	// 얼마 안 남았어용
		kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.sEstimatedTimeLeft = DateTime.Now.AddMinutes(kGrade.iFusionTimeMin).ToString();	// 얼마 안 남았어용
		
		kLoveRoomArray[Current_Active_LoveRoom].LeftTime.CreateTime( kGrade.iFusionTimeMin * 60 );
		
		kLoveRoomArray[Current_Active_LoveRoom].iPromoteMode = 2;
		kLoveRoomArray[Current_Active_LoveRoom].iStep = 3;
		
		kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iLoveMode = 2;
		kLoveRoomArray[Current_Active_LoveRoom].kMaterialCat.iLoveMode = 2;
		
		CGame.MoneyExpand( kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iFusionCost, kLoveRoomArray[Current_Active_LoveRoom].kPromoteCat.iAttribute + 3 );
		
		CGame.kSndManager.PlaySound( (int)eSound.OPTION_ICON );
		ani_popup.Play("popup_off");
		ani_popup_grp.Play("popup_off_active_love");
		
		StartCoroutine( Coroutine_LoveStep3Ani() );
	}

	/// <summary>
	/// Plays love_start on the room's floor and keeps bPopup set through one half-second wait. It
	/// then hides all four cat objects of that floor, covering both rooms that share it, clears
	/// bPopup and bDoubleTouch, and calls SetLoveRoom.
	/// </summary>
	IEnumerator Coroutine_LoveStep3Ani()
	{
		if (Current_Active_LoveRoom % 3 == 0)
		{
			kAniLoveFloor_01.Play("love_start");
		}
		else if (Current_Active_LoveRoom % 3 == 1)
		{
			kAniLoveFloor_02.Play("love_start");
		}
		else if (Current_Active_LoveRoom % 3 == 2)
		{
			kAniLoveFloor_03.Play("love_start");
		}

		CGame.kSndManager.PlaySound( (int)eSound.BATTLE_INTRO_START );	// 인트로
		
		bPopup = true;
																			// 0.5
		yield return kWait_05sec;
		
		if (Current_Active_LoveRoom % 3 == 0)
		{
			Cat_01.SetActive(false);
			Cat_02.SetActive(false);
			Cat_07.SetActive(false);
			Cat_08.SetActive(false);
		}
		else if (Current_Active_LoveRoom % 3 == 1)
		{
			Cat_03.SetActive(false);
			Cat_04.SetActive(false);
			Cat_09.SetActive(false);
			Cat_10.SetActive(false);
		}
		else if (Current_Active_LoveRoom % 3 == 2)
		{
			Cat_05.SetActive(false);
			Cat_06.SetActive(false);
			Cat_11.SetActive(false);
			Cat_12.SetActive(false);
		}
		
		bPopup = false;
		// bDoubleTouch is cleared only here, so input it blocks resumes only after the start
		// animation.
		bDoubleTouch = false;
		
		SetLoveRoom();
	}
	
	/// <summary>
	/// Creates every room with a fresh timer, then rebuilds active rooms from
	/// EstinateRoom.iUserCatID, read as promote and material cat IDs side by side, where entry i
	/// feeds room i/2.
	/// </summary>
	void AwakeLoveRoom()
	{
		for (int i=0; i<kLoveRoomArray.Length; ++i)
		{
			kLoveRoomArray[i] = new LoveRoom();
			kLoveRoomArray[i].LeftTime = new CTimeUnit();
		}
		
		int iRoomIndex = 0;
		
		CatSlot kPromoteCatSlot = null;
		CatSlot kMaterialCatSlot = null;
		
		for (int i=0; i<EstinateRoom.iUserCatID.Length; ++i)
		{
			// A zero ID is skipped one slot at a time. With [0, 0, 12, 13], indices 0 and 1 are
			// passed, index 2 loads cats 12 and 13 into room 1, and the i++ below skips index 3.
			if (EstinateRoom.iUserCatID[i] == 0)
				continue;

			kPromoteCatSlot = kDef.FindCatSlot(EstinateRoom.iUserCatID[i]);
			kMaterialCatSlot = kDef.FindCatSlot(EstinateRoom.iUserCatID[i+1]);
			
			iRoomIndex = i/2;
			
			kLoveRoomArray[iRoomIndex].LeftTime.CreateTime_To_String(kPromoteCatSlot.sEstimatedTimeLeft);
			
			// Rooms whose finish time has passed come back at step 4 with bComplete set, ready for
			// a Finish method; the others resume counting at step 3.
			if (kLoveRoomArray[iRoomIndex].LeftTime.GetRemainTime() <= 0)
			{
				kLoveRoomArray[iRoomIndex].iStep = 4;
				kLoveRoomArray[iRoomIndex].bComplete = true;
			}
			else
			{
				kLoveRoomArray[iRoomIndex].iStep = 3;
				kLoveRoomArray[iRoomIndex].bComplete = false;
			}
			
			i++;
			
			kLoveRoomArray[iRoomIndex].kPromoteCat = kPromoteCatSlot;
			kLoveRoomArray[iRoomIndex].kMaterialCat = kMaterialCatSlot;
			// The mode comes from the promote cat's iLoveMode, written when the fusion started.
			kLoveRoomArray[iRoomIndex].iPromoteMode = kPromoteCatSlot.iLoveMode;
		}
	}

	// 금일 완성 꺼지게
	void LoveFloorNoExpansion(GameObject kGo)
	{
		// Hides the complete, love and ing children of the given floor object; the FindChild
		// results are used directly, so each child must exist.
		kGo.transform.FindChild("complete").gameObject.SetActive(false);
		kGo.transform.FindChild("love").gameObject.SetActive(false);
		kGo.transform.FindChild("ing").gameObject.SetActive(false);
	}
}
