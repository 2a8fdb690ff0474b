/*
 * Runs the quest popup and the underground room panel of the main scene. SetQuestPopup fills the
 * popup from CGame.kQuestListT and the kDef player data through the section setters. It then steps
 * through four pages (item list, story, inventory counts, board) with next and prev handlers that
 * share QuestPage and the arrow buttons. A quest completes either free, when ISQuestSuccess holds,
 * or for cash after a yes/no popup; the cash path rewards the player, loads a new quest and then
 * opens a new-cat, level-up or quest popup. The under-room part binds its UI once in InitUnderUI,
 * shows floor locks from FloorStance, plays expansion animations and gathers stored goods behind a
 * timed effect.
 */
using UnityEngine;
using System.Collections;

public partial class _SceneMain : MonoBehaviour
{
	void Invoke_btn_quest_complete(GameObject kGo)
	{
		// A second reward ID above 100000 is treated as a cat, as in SetQuestReward. Completion is
		// refused with a system popup while the cat count is at its limit, so no cat is created
		// past capacity.
		if(CGame.kQuestListT.iReward_02 > 100000)
		{
			if(kDef.GetCatCount() >= kDef.GetCatMaxCount() )
			{
				CGame.DisplaySystemPop(CGameManager.Instance.GetText(110006));
				return;
			}
		}

		// On failure nothing is completed here; only the remaining-exp label below is refreshed.
		if( CGame.ISQuestSuccess() )
		{
			CGame.QuestExpand();
			StartCoroutine(Coroutine_QuestReward());

		}
		else
		{
		}

		// Shows fame exp left to the next level band. Below level 16 the target is 15, then 45,
		// 90, 125, 180 and 225; level 103 and up shows 999999. For example, level 20 with iFameExp
		// 30 shows 15. The same bands appear in SetQuestPopup and as the level-up pairs in
		// Coroutine_QuestCompleteNow, so a change must be made in all three places.
		if( kDef.iUserLevel < 16 )
		{
			m_text_exp.text = (15-kDef.iFameExp).ToString();
		}
		else if( kDef.iUserLevel < 33 )
		{
			m_text_exp.text = (45-kDef.iFameExp).ToString();
				
		}
		else if( kDef.iUserLevel < 51 )
		{
			m_text_exp.text = (90-kDef.iFameExp).ToString();
		}
		else if( kDef.iUserLevel < 68 )
		{
			m_text_exp.text = (125-kDef.iFameExp).ToString();
		}
		else if( kDef.iUserLevel < 86 )
		{
			m_text_exp.text = (180-kDef.iFameExp).ToString();
		}
		else if( kDef.iUserLevel < 103 )
		{
			m_text_exp.text = (225-kDef.iFameExp).ToString();
		}
		else
		{
			m_text_exp.text = 999999.ToString();
		}
			
	}
	
	/// <summary>
	/// Paid completion uses the same cat-capacity guard. QuestCompleteNow runs only if the player
	/// confirms the popup and kDef.IsMoney accepts the NeedQuestCash cost.
	/// </summary>
	void Invoke_btn_quest_complete_now(GameObject kGo)
	{
		if(CGame.kQuestListT.iReward_02 > 100000)
		{
			if(kDef.GetCatCount() >= kDef.GetCatMaxCount() )
			{
				CGame.DisplaySystemPop(CGameManager.Instance.GetText(110006));
				return;
			}
		}

		if(kDef.IsMoney((ulong)CGame.NeedQuestCash() , 2))
			SetPopup_YesNo(popup_quest , CGame.GetText(400072) ,QuestCompleteNow);
		else
		{

		}

	}

	void QuestCompleteNow()
	{
		StartCoroutine(Coroutine_QuestCompleteNow());
	}

	/// <summary>
	/// Pays the cash cost, grants the reward and loads the next quest, then picks the follow-up
	/// popup.
	/// </summary>
	IEnumerator Coroutine_QuestCompleteNow()
	{
		CGame.QuestCashExpand();

		CGame.RewardQuest();

		CatSlot	kRewardCat = null;
		
		// The reward cat must be looked up before QuestTableReFresh, because the refresh replaces
		// kQuestListT and iReward_02 would then describe the new quest.
		if (CGame.kQuestListT.iReward_02 > 100000)
		{
			kRewardCat = kDef.FindCatSlot(kDef.iLastCatID);
		}

		CGame.QuestTableReFresh();

		// A completed quest restores the full number of ad-paid quest changes.
		kDef.iQuestRefresh_Count	= iQuestRefresh_Max;

		// Clearing both flags makes the next SetQuestPopup take the FirstQuestpop path.
		bFirstQuestPopup	= false;
		bQuestPopup			= false;
		
		// Only the first half of the comic unlock values is checked, truncated: iComic_max 9 gives
		// 4 entries. The popup appears at most once, because of the break.
		for(int i = 0; i < (int)(mComicState.Instance.iComic_max * 0.5f); i++)
		{
			if((long)kDef.iFameExp == mComicState.Instance.unlock_num[i])
			{
				CGame.DisplaySystemPop(CGameManager.Instance.GetText(92013));
				break;
			}
		}


		// Two waits pass before the score report and the next popup.
		yield return kWait_05sec;
		yield return kWait_05sec;

		string leader_board_ID = "LEADERBOARD_ID";
		
		// Reports the fame exp as the leaderboard score; the callback ignores the result.
		Social.ReportScore((long)kDef.iFameExp, leader_board_ID, success => {
			
			return;

		});
		
		// A new cat takes priority. Otherwise the level-up popup opens when the level and exp sit
		// exactly on a band boundary and LevelUp is set, and the flag is cleared so it shows once.
		// On a boundary with LevelUp unset, no popup opens.
		if( kRewardCat != null )
		{
			SetCatInfoPopup_GetNew(kRewardCat);
		}
		else if((kDef.iUserLevel == 16 && kDef.iFameExp == 15) ||
		        (kDef.iUserLevel == 33 && kDef.iFameExp == 45) ||
		        (kDef.iUserLevel == 51 && kDef.iFameExp == 90) ||
		        (kDef.iUserLevel == 68 && kDef.iFameExp == 125) ||
		        (kDef.iUserLevel == 86 && kDef.iFameExp == 180) ||
		        (kDef.iUserLevel == 103 && kDef.iFameExp == 225))	
		{
			if(kDef.LevelUp)
			{
				kDef.LevelUp	= false;
				
				SetLevelUpPopup();		
			}
		}
		else
		{
			SetQuestPopup();				
		}
	}


	void Invoke_btn_quest_change(GameObject kGo)
	{
		// The refresh count is checked here but is only decremented in the ad callback, so it
		// drops only once the ad reward arrives.
		if(kDef.iQuestRefresh_Count <= 0)	return;

		CGame.kAdshelper.ShowRewardedAd(Callback_QuestChange);
	}

	/// <summary>
	/// Runs after the rewarded ad and loads a different quest. bFirstQuestPopup is reset so the
	/// reopened popup starts on the FirstQuestpop path.
	/// </summary>
	void Callback_QuestChange()
	{
		CGame.QuestTableReFresh();
		
		kDef.iQuestRefresh_Count--;
		
		bFirstQuestPopup	= false;
		
		SetQuestPopup();
	}


	void Invoke_btn_quest_next(GameObject kGo)
	{
		// Pages go 0→1 item list, 1→2 story, 2→3 counts and 3→4 board. At page 4 only the arrows
		// are refreshed.
		if(QuestPage == 0)
		{
			list_parent.GetComponent<UICenterOnChild>().CenterOn(list_parent);
			list_parent.GetComponent<Animation>().Play("quest_on");

			QuestPage ++;
			CGame.kSndManager.PlaySound(20109);
		}
		else if(QuestPage == 1)
		{
			story_parent.GetComponent<UICenterOnChild>().CenterOn(story_parent);
			story_parent.GetComponent<Animation>().Play("quest_on");

			QuestPage ++;
			CGame.kSndManager.PlaySound(20109);
		}
		else if(QuestPage == 2)
		{
			count_parent.GetComponent<UICenterOnChild>().CenterOn(count_parent);
			count_parent.GetComponent<Animation>().Play("quest_on");

			QuestPage ++;
			CGame.kSndManager.PlaySound(20109);
		}
		else if(QuestPage == 3)
		{
			board_parent.GetComponent<UICenterOnChild>().CenterOn(board_parent);
			board_parent.GetComponent<Animation>().Play("quest_on");

			QuestPage ++;
			CGame.kSndManager.PlaySound(20109);
		}

		SetArrowBtn(QuestPage);
		
	}

	void Invoke_btn_quest_prev(GameObject kGo)
	{
		// Steps back 2→1, 3→2 and 4→3. Pages 0 and 1 stay put, so page 1 is the first page the
		// player can reach.
		if(QuestPage == 2)
		{
			list_parent.GetComponent<UICenterOnChild>().CenterOn(list_parent);
			list_parent.GetComponent<Animation>().Play("quest_on");
			CGame.kSndManager.PlaySound(20109);

			QuestPage --;	
		}
		else if(QuestPage == 3)
		{
			story_parent.GetComponent<UICenterOnChild>().CenterOn(story_parent);
			story_parent.GetComponent<Animation>().Play("quest_on");
			
			QuestPage --;	
			CGame.kSndManager.PlaySound(20109);

		}
		else if(QuestPage == 4)
		{
			count_parent.GetComponent<UICenterOnChild>().CenterOn(count_parent);
			count_parent.GetComponent<Animation>().Play("quest_on");
			
			QuestPage --;			
			
			CGame.kSndManager.PlaySound(20109);
		}

		SetArrowBtn(QuestPage);
	}

	/// <summary>
	/// Codes above 4000 are read from the product inventory. Codes 1001–1003 and 2101–2103 map to
	/// currency and material fields, and any other code yields 0.
	/// </summary>
	ulong iQuestItemHave(int ProductCode)
	{
		ulong	_count	= 0;

		if (ProductCode > 4000)
		{
			_count	= (ulong)kDef.GetCountProduct(ProductCode);
		}
		else
		{
			if (ProductCode == 1001)
				_count	= kDef.iUserFood;
			if (ProductCode == 1003)
				_count	= (ulong)kDef.iUserGem;
			if (ProductCode == 1002)
				_count	= kDef.iUserCoin;
			if (ProductCode == 2101)
				_count	= kDef.iMaterial_01;
			if (ProductCode == 2102)
				_count	= kDef.iMaterial_02;
			if (ProductCode == 2103)
				_count	= kDef.iMaterial_03;
		}
		return _count;
	}

	/// <summary>
	/// Language 1, 2 or 3 selects the table text; any other language value leaves the result as
	/// string.Empty.
	/// </summary>
	string sQuestItemInfoText(int _index)
	{
		string	_text	= string.Empty;

		TableInfo_questitem kTable	= CGame.kTable.GetTableInfo_questitem(_index);

		if( kDef.iLanguage == 1 )
		{
			_text = kTable.sInfoKor;
		}
		else if( kDef.iLanguage == 2 )
		{
			_text = kTable.sInfoEng;
		}
		else if( kDef.iLanguage == 3 )
		{
			_text = kTable.sInfoJpn;

		}

		return _text;
	}
	void SetQuestBoard()
	{
		UILabel text_rank = board_parent.FindChild("rank").FindChild("text_count").GetComponent<UILabel>();
		UILabel text_experience	= board_parent.FindChild("quest").FindChild("text_count").GetComponent<UILabel>();
		UILabel text_class	= board_parent.FindChild("info").FindChild("text_class").GetComponent<UILabel>();
		UILabel text_goal = board_parent.FindChild("info").FindChild("text_best_goal").GetComponent<UILabel>(); // 최고 득점
		UILabel text_level = board_parent.FindChild("info").FindChild("text_best_lv").GetComponent<UILabel>(); // 최고 레벨
		
		// The rank comes from kLeader only when the user is signed in and bLoadBoard is set;
		// otherwise it shows 0.
		if( Social.localUser.authenticated && bLoadBoard)
		{
				text_rank.text	= kLeader.localUserScore.rank.ToString();
				print ("123123123");
		}
		else
		{
			text_rank.text	= "0";
		}

		text_experience.text	= kDef.iFameExp.ToString();
		text_class.text = GetTextQuestTitle();
		text_goal.text = kDef.MaxContestScore.ToString(); 
		text_level.text = kDef.iLargestGrade.ToString();
	}
	void SetQuestStory()
	{
		UILabel story	= story_parent.FindChild("text_story").GetComponent<UILabel>();

		story.text	= CGame.GetText(CGame.kQuestListT.iTitle_Text);

		// A group count of 1 marks the quest as epic. The same test hides the change button in
		// SetQuestRefreshBtn.
		if (CGame.kQuestListT.iGroupCnt == 1)
		{
			img_epci_stamp.SetActive(true);
			img_quest_icon.spriteName	= "img_icon_medal_epic";
		}
		else
		{
			img_epci_stamp.SetActive(false);
			img_quest_icon.spriteName	= "img_icon_medal";
		}

		TableInfo_questexp	kPreTable	= null;
		TableInfo_questexp	kTable		= CGame.kTable.GetTableInfo_questexp(kDef.iUserLevel);

		ulong	MaxEXP	= 0;
		ulong	NowEXP	= 0;

		// Table iExp values act as cumulative thresholds, so progress is measured from the
		// previous level's threshold. For example, a previous value of 10, a current value of 25
		// and fame 16 give "6/15" and a bar value of 0.4. Level 1 has no earlier row and uses the
		// raw values.
		if (kDef.iUserLevel == 1)
		{
			MaxEXP	= kTable.iExp;
			NowEXP	= kDef.iFameExp;
		}
		else
		{
			kPreTable	= CGame.kTable.GetTableInfo_questexp(kDef.iUserLevel - 1);
			
			MaxEXP	= kTable.iExp - kPreTable.iExp;
			NowEXP	= kDef.iFameExp - kPreTable.iExp;
		}
		
		text_next_epi.text	= NowEXP + "/" + MaxEXP;
		
		bar_next_epi.value	= (float)NowEXP / (float)MaxEXP;


	}
	
	/// <summary>
	/// Item ID 0 means the slot is unused and hides the row. Otherwise the row shows owned/needed,
	/// the item guide text, and a background color and check mark from ISQuestSuccess_01.
	/// </summary>
	void	SetQuestList_01()
	{
		Transform	kSetList	= list_parent.FindChild("list_01");

		if (CGame.kQuestListT.iQuestItem_01 == 0)
		{
			kSetList.gameObject.SetActive(false);
			return;
		}
		else
		{
			kSetList.gameObject.SetActive(true);
		}
		
		TableInfo_questitem	kTable	= CGame.kTable.GetTableInfo_questitem(CGame.kQuestListT.iQuestItem_01);
		
		UISprite sprite_bg	= kSetList.FindChild("bg").GetComponent<UISprite>();
		
		UISprite sprite_img	= kSetList.FindChild("img_item").GetComponent<UISprite>();
		
		UILabel text_count	= kSetList.FindChild("text_count").GetComponent<UILabel>();

		UILabel text_guide	= kSetList.FindChild("text_guide").GetComponent<UILabel>();

		GameObject	img_check = kSetList.FindChild("img_check").gameObject;
		
		sprite_img.spriteName	= kTable.sResource;
		
		// The owned amount comes from iQuestItemHave, so currencies and products share one display
		// path.
		text_count.text	= CGame.ConvertToString(iQuestItemHave(kTable.iID)) + "/" + CGame.ConvertToString(CGame.kQuestListT.iCount_01);

		text_guide.text	= sQuestItemInfoText(kTable.iID);
		
		if (CGame.ISQuestSuccess_01())
		{
			sprite_bg.color	= CGame.HexToColor("3D882AFF",1.0f);

			img_check.SetActive(true);
		}
		else
		{
			sprite_bg.color	= CGame.HexToColor("646464FF",1.0f);
	
			img_check.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Same layout as SetQuestList_01, for the second requirement and ISQuestSuccess_02.
	/// </summary>
	void	SetQuestList_02()
	{
		Transform	kSetList	= list_parent.FindChild("list_02");
		
		if (CGame.kQuestListT.iQuestItem_02 == 0)
		{
			kSetList.gameObject.SetActive(false);
			return;
		}
		else
		{
			kSetList.gameObject.SetActive(true);
		}
		
		TableInfo_questitem	kTable	= CGame.kTable.GetTableInfo_questitem(CGame.kQuestListT.iQuestItem_02);
		
		UISprite sprite_bg	= kSetList.FindChild("bg").GetComponent<UISprite>();
		
		UISprite sprite_img	= kSetList.FindChild("img_item").GetComponent<UISprite>();
		
		UILabel text_count	= kSetList.FindChild("text_count").GetComponent<UILabel>();

		UILabel text_guide	= kSetList.FindChild("text_guide").GetComponent<UILabel>();

		GameObject	img_check = kSetList.FindChild("img_check").gameObject;
		
		sprite_img.spriteName	= kTable.sResource;
		
		text_count.text	= CGame.ConvertToString(iQuestItemHave(kTable.iID)) + "/" + CGame.ConvertToString(CGame.kQuestListT.iCount_02);

		text_guide.text	= sQuestItemInfoText(kTable.iID);

		if (CGame.ISQuestSuccess_02())
		{
			sprite_bg.color	= CGame.HexToColor("3D882AFF",1.0f);

			img_check.SetActive(true);
		}
		else
		{
			sprite_bg.color	= CGame.HexToColor("646464FF",1.0f);

			img_check.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Same layout as SetQuestList_01, for the third requirement and ISQuestSuccess_03.
	/// </summary>
	void	SetQuestList_03()
	{
		Transform	kSetList	= list_parent.FindChild("list_03");
		
		if (CGame.kQuestListT.iQuestItem_03 == 0)
		{
			kSetList.gameObject.SetActive(false);
			return;
		}
		else
		{
			kSetList.gameObject.SetActive(true);
		}
		
		TableInfo_questitem	kTable	= CGame.kTable.GetTableInfo_questitem(CGame.kQuestListT.iQuestItem_03);
		
		UISprite sprite_bg	= kSetList.FindChild("bg").GetComponent<UISprite>();
		
		UISprite sprite_img	= kSetList.FindChild("img_item").GetComponent<UISprite>();
		
		UILabel text_count		= kSetList.FindChild("text_count").GetComponent<UILabel>();

		UILabel text_guide	= kSetList.FindChild("text_guide").GetComponent<UILabel>();

		GameObject	img_check = kSetList.FindChild("img_check").gameObject;
		
		sprite_img.spriteName	= kTable.sResource;
		
		text_count.text	= CGame.ConvertToString(iQuestItemHave(kTable.iID)) + "/" + CGame.ConvertToString(CGame.kQuestListT.iCount_03);

		text_guide.text	= sQuestItemInfoText(kTable.iID);

		if (CGame.ISQuestSuccess_03())
		{
			sprite_bg.color	= CGame.HexToColor("3D882AFF",1.0f);

			img_check.SetActive(true);
		}
		else
		{
			sprite_bg.color	= CGame.HexToColor("646464FF",1.0f);
			
			img_check.SetActive(false);
		}
	
	}



	/// <summary>
	/// The eight labels map in order to product codes 4201–4208.
	/// </summary>
	void	SetInven()
	{
		UILabel text_count	= count_parent.FindChild("count").FindChild("text_count_01").GetComponent<UILabel>();

		UILabel text_count_02	= count_parent.FindChild("count").FindChild("text_count_02").GetComponent<UILabel>();

		UILabel text_count_03	= count_parent.FindChild("count").FindChild("text_count_03").GetComponent<UILabel>();

		UILabel text_count_04	= count_parent.FindChild("count").FindChild("text_count_04").GetComponent<UILabel>();

		UILabel text_count_05	= count_parent.FindChild("count").FindChild("text_count_05").GetComponent<UILabel>();

		UILabel text_count_06	= count_parent.FindChild("count").FindChild("text_count_06").GetComponent<UILabel>();

		UILabel text_count_07	= count_parent.FindChild("count").FindChild("text_count_07").GetComponent<UILabel>();

		UILabel text_count_08	= count_parent.FindChild("count").FindChild("text_count_08").GetComponent<UILabel>();


		
		text_count.text	= "x " + kDef.GetCountProduct(4201).ToString();
		text_count_02.text	= "x " + kDef.GetCountProduct(4202).ToString();
		text_count_03.text	= "x " + kDef.GetCountProduct(4203).ToString();
		text_count_04.text	= "x " + kDef.GetCountProduct(4204).ToString();
		text_count_05.text	= "x " + kDef.GetCountProduct(4205).ToString();
		text_count_06.text	= "x " + kDef.GetCountProduct(4206).ToString();
		text_count_07.text	= "x " + kDef.GetCountProduct(4207).ToString();
		text_count_08.text	= "x " + kDef.GetCountProduct(4208).ToString();

		
	}
	
	/// <summary>
	/// Page 1 shows only next, page 4 only prev, and pages 2 and 3 both. Any other value leaves the
	/// arrows as they were.
	/// </summary>
	void	SetArrowBtn(int _mode)
	{
		if(_mode == 1)
		{
			btn_arrow_next.SetActive(true);
			btn_arrow_prev.SetActive(false);
		}
		else if(_mode == 2)
		{
			btn_arrow_next.SetActive(true);
			btn_arrow_prev.SetActive(true);
		}
		else if(_mode == 3)
		{
			btn_arrow_next.SetActive(true);
			btn_arrow_prev.SetActive(true);
		}
		else if(_mode == 4)
		{
			btn_arrow_next.SetActive(false);
			btn_arrow_prev.SetActive(true);
		}
	}
	void	SetQuestNpc()
	{
		// The NPC portrait is loaded from Resources under the "npc/" folder, named by the quest's
		// sResource.
		quest_img_npc.mainTexture	= (Texture)Resources.Load("npc/" + CGame.kQuestListT.sResource);

		if( kDef.iLanguage == 1 )
		{
			text_npc_name.text = CGame.kQuestListT.sNameKor;
		}
		else if( kDef.iLanguage == 2 )
		{
			text_npc_name.text = CGame.kQuestListT.sNameEng;
		}
		else if( kDef.iLanguage == 3 )
		{
			text_npc_name.text = CGame.kQuestListT.sNameJpn;
		}
		
	}
	
	
	void	SetQuestCompleteBtn()
	{
		// A quest whose requirements are met gets the free button. Otherwise the cash button shows
		// the NeedQuestCash price.
		if (CGame.ISQuestSuccess())
		{
			btn_quest_complete.SetActive(true);
			btn_quest_complete_now.SetActive(false);
		}
		else
		{
			UILabel text_cost	= btn_quest_complete_now.transform.FindChild("text_cost").GetComponent<UILabel>();
			
			text_cost.text	= CGame.NeedQuestCash().ToString();
			
			btn_quest_complete.SetActive(false);
			btn_quest_complete_now.SetActive(true);
			
		}
	}

	void	SetQuestRefreshBtn()
	{
		// Quests with a group count of 1 cannot be swapped, so the change button is hidden. Other
		// quests show the remaining and maximum refresh counts.
		if (CGame.kQuestListT.iGroupCnt == 1)
		{
			btn_quest_change.SetActive(false);
		}
		else
		{
			btn_quest_change.SetActive(true);

			UILabel	text_cost	= btn_quest_change.transform.FindChild("text_cost").GetComponent<UILabel>();

			text_cost.text	= kDef.iQuestRefresh_Count + "/" + iQuestRefresh_Max;
		}



	}


	/// <summary>
	/// The first reward is shown unconditionally. The second is hidden when it is 0, shown as a cat
	/// when it is above 100000, and otherwise shown as an item with its count.
	/// </summary>
	void	SetQuestReward()
	{
		UISprite sprite_img	= kTr_Quest_Reward.FindChild("img_item").GetComponent<UISprite>();

		UILabel text_count	= kTr_Quest_Reward.FindChild("text_count").GetComponent<UILabel>();

		GameObject	kBonus	= kTr_Quest_Reward.FindChild("bonus").gameObject;

		GameObject	kCat	= kTr_Quest_Reward.FindChild("cat").gameObject;


		if (CGame.kQuestListT.iReward_02 == 0)
		{
			kBonus.SetActive(false);

			kCat.SetActive(false);
		}
		else
		{
			if(CGame.kQuestListT.iReward_02 > 100000)
			{
				kCat.SetActive(true);
				kBonus.SetActive(false);
				
				CatFaceObject kCatFace = kCat.transform.FindChild("face_cat").GetComponent<CatFaceObject>();
				// Creating the cat here stores it in CGame.kRewardCat, so the cat's face can be
				// drawn before the quest is completed.
				CGame.kRewardCat	= kDef.CreateCat(CGame.kQuestListT.iReward_02);
				
				kCatFace.SetCatFace(CGame.kRewardCat);
			}
			else
			{
				TableInfo_questitem kBonusTable	= CGame.kTable.GetTableInfo_questitem(CGame.kQuestListT.iReward_02);
				kCat.SetActive(false);
				
				kBonus.SetActive(true);
				UISprite sprite_bonus_img	= kBonus.transform.FindChild("img_item").GetComponent<UISprite>();

				UILabel	text_bonus_count	= kBonus.transform.FindChild("text_count").GetComponent<UILabel>();

				sprite_bonus_img.spriteName	= kBonusTable.sResource;

				text_bonus_count.text	= "x" + CGame.ConvertToString(CGame.kQuestListT.iReward_Count_02);

			}
		}

		TableInfo_questitem	kTable	= CGame.kTable.GetTableInfo_questitem(CGame.kQuestListT.iReward_01);
	
		sprite_img.spriteName	= kTable.sResource;
		
		text_count.text	= "x" + CGame.ConvertToString(CGame.kQuestListT.iReward_Count_01);
	}

	/// <summary>
	/// Currency labels always update. The bonus timer applies only to item second rewards, so it
	/// returns early for no reward or a cat reward.
	/// </summary>
	void	QuestBonusRefresh()
	{
		text_count_cash_quest.text = CGame.ConvertToString(kDef.iUserGem);
		text_count_honor_quest.text = CGame.ConvertToString(kDef.iFamePoint);

		if (CGame.kQuestListT.iReward_02 == 0)
		{
			return;
		}
		else
		{
			if(CGame.kQuestListT.iReward_02 > 100000)
			{
				return;
			}
		}

		// iQuestQuality is the remaining bonus time in seconds; zero or less shows an empty timer
		// in red.
		if (kDef.iQuestQuality <= 0)
		{
			img_bonus_quick.spriteName	="img_icon_hungry";
			text_bonus_time.text	= "00:00:00";
			text_bonus_time.color	= Color.red;
		}
		else
		{
			// Adding and then subtracting Now yields a span of iQuestQuality seconds. For example,
			// 3725 formats as 01:02:05 and shows white, because its minute component is not under
			// 10.
			System.TimeSpan kRemain	= System.DateTime.Now.AddSeconds(kDef.iQuestQuality) - System.DateTime.Now;

			string sText	= string.Format("{0:00}:{1:00}:{2:00}", kRemain.Hours, kRemain.Minutes, kRemain.Seconds);

			if (kRemain.Minutes < 10)
			{
				text_bonus_time.color	= Color.red;
			}
			else
			{
				text_bonus_time.color	= Color.white;
			}

			text_bonus_time.text	= sText;
			img_bonus_quick.spriteName	="img_icon_full";

		}
	}

	/// <summary>
	/// Called by name via Invoke from SetQuestPopup. Starting from page 2, stepping back lands on
	/// the item list as page 1 and marks the first opening as done.
	/// </summary>
	void	FirstQuestpop()
	{
		bFirstQuestPopup	= true;

		Invoke_btn_quest_prev(null);
	}

	/// <summary>
	/// Called by name via Invoke. Starting from page 0, stepping forward also lands on the item
	/// list as page 1.
	/// </summary>
	void	SecondQuestpop()
	{
		Invoke_btn_quest_next(null);
	}
	/// <summary>
	/// Opens the popup and fills every section from the current quest before picking the start
	/// page. The section setters read kQuestListT, so a new quest must be loaded first.
	/// </summary>
	void	SetQuestPopup()
	{
		ani_popup.Play("popup_on");
		
		popup_bg_01.SetActive(false);
		popup_bg_02.SetActive(false);
		
		popup_quest.SetActive(true);
		popup_black.SetActive(true);
		
		bPopup	= true;

		SetQuestNpc();

		SetQuestList_01();

		SetQuestList_02();

		SetQuestList_03();
		
		SetInven();
		
		SetQuestStory();
		
		SetQuestCompleteBtn();
		
		SetQuestReward();

		SetQuestBoard();

		SetQuestRefreshBtn();
		
		// Same band table as in Invoke_btn_quest_complete.
		if( kDef.iUserLevel < 16 )
		{
			m_text_exp.text = (15-kDef.iFameExp).ToString();
		}
		else if( kDef.iUserLevel < 33 )
		{
			m_text_exp.text = (45-kDef.iFameExp).ToString();
			
		}
		else if( kDef.iUserLevel < 51 )
		{
			m_text_exp.text = (90-kDef.iFameExp).ToString();
		}
		else if( kDef.iUserLevel < 68 )
		{
			m_text_exp.text = (125-kDef.iFameExp).ToString();
		}
		else if( kDef.iUserLevel < 86 )
		{
			m_text_exp.text = (180-kDef.iFameExp).ToString();
		}
		else if( kDef.iUserLevel < 103 )
		{
			m_text_exp.text = (225-kDef.iFameExp).ToString();
		}
		else
		{
			m_text_exp.text = 999999.ToString();
		}
		
		// Both branches end on the item list page after 0.1 seconds. Invoke looks methods up by
		// string, so renaming FirstQuestpop or SecondQuestpop breaks this silently.
		if( !bFirstQuestPopup )
		{
			QuestPage = 2;
			Invoke("FirstQuestpop" , 0.1f);
		
		}
		else
		{
			QuestPage = 0;
			Invoke("SecondQuestpop" , 0.1f);
			
		}

		// While the popup is open, the device back button calls CancelPopup.
		BackButtonManager.Instance.kVoidCallbackFunction = CancelPopup;
		
		bQuestPopup				= true;
	}
	
	/// <summary>
	/// Returns the title for the current level in languages 1–3; other values return string.Empty.
	/// </summary>
	string	GetTextQuestTitle()
	{ 
		string	_text	= string.Empty;
		
		TableInfo_questexp kTable	= CGame.kTable.GetTableInfo_questexp(kDef.iUserLevel);
		
		if( kDef.iLanguage == 1 )
		{
			_text = kTable.sTitleKor;
		}
		else if( kDef.iLanguage == 2 )
		{
			_text = kTable.sTitleEng;
		}
		else if( kDef.iLanguage == 3 )
		{
			_text = kTable.sTitleJpn;
		}
		
		return	_text; ;
	}


	/// <summary>
	/// Caches the under-room objects by hierarchy path, so renaming any child in the scene breaks
	/// these lookups.
	/// </summary>
	void InitUnderUI()
	{
		UI_under = nGui_Root.FindChild("UI_under");

		bg_under_01 = UI_under.FindChild("bg").FindChild("bg_01").gameObject;
		bg_under_02 = UI_under.FindChild("bg").FindChild("bg_02").gameObject;

		under_ui_grp = UI_under.FindChild("UI_grp");

		under_bg_floor_expansion_01 = UI_under.transform.FindChild("bg").FindChild("bg_floor_expansion_01").gameObject;
		under_bg_floor_expansion_02 = UI_under.transform.FindChild("bg").FindChild("bg_floor_expansion_02").gameObject;
		under_bg_floor_expansion_03 = UI_under.transform.FindChild("bg").FindChild("bg_floor_expansion_03").gameObject;

		under_floor_01 = under_ui_grp.FindChild("floor_01").gameObject;
		under_floor_02 = under_ui_grp.FindChild("floor_02").gameObject;
		under_floor_03 = under_ui_grp.FindChild("floor_03").gameObject;

		expansion_ani_floor_01_under = under_floor_01.transform.FindChild("expansion").GetComponent<Animation>();
		expansion_ani_floor_02_under = under_floor_02.transform.FindChild("expansion").GetComponent<Animation>();
		expansion_ani_floor_03_under = under_floor_03.transform.FindChild("expansion").GetComponent<Animation>();

		under_btn_storage = under_ui_grp.FindChild("storage").FindChild("bar_storage").gameObject;
		under_btn_full = under_ui_grp.FindChild("storage").FindChild("btn_full").gameObject;
		under_btn_upgrade_capacity = under_ui_grp.FindChild("storage").FindChild("btn_upgrade").gameObject;

		under_bar_storage = under_ui_grp.FindChild("storage").FindChild("bar_storage").GetComponent<UIProgressBar>();
		// The child name "text_cont" must match the scene as written.
		under_bar_text_count = under_bar_storage.transform.FindChild("text_cont").GetComponent<UILabel>();

		fx_get_under = UI_under.transform.FindChild("get").gameObject;
		count_fx_get_under = fx_get_under.transform.FindChild("ani").FindChild("img_storage_get").FindChild("text_count").GetComponent<UILabel>();
		fx_get_under.SetActive(false);

		under_text_max = under_bar_storage.transform.FindChild("text_max").GetComponent<UILabel>();

		// Removing before adding keeps exactly one handler when InitUnderUI runs more than once.
		UIEventListener.Get(under_btn_storage).onClick -= Invoke_btn_storage_under;
		UIEventListener.Get(under_btn_storage).onClick += Invoke_btn_storage_under;

		UIEventListener.Get(under_btn_full).onClick -= Invoke_btn_full_under;
		UIEventListener.Get(under_btn_full).onClick += Invoke_btn_full_under;

		UIEventListener.Get(under_btn_upgrade_capacity).onClick -= Invoke_btn_upgrade_under;
		UIEventListener.Get(under_btn_upgrade_capacity).onClick += Invoke_btn_upgrade_under;
	}

	public void Invoke_btn_storage_under(GameObject kGo)
	{
		// Ignores taps while the gather effect is still playing.
		if(bGaterDisplay) return;
		
		CGame.kSndManager.PlaySound(SOUND_INDEX.DROP_MONEY);
		
		// The coroutine runs up to its first yield at once, so the label shows iAccumulatedGoods
		// before Gather_Resource changes it.
		StartCoroutine(Coroutine_Gather_Resource_under());
		CGame.Gather_Resource(TempleRoom);	
	}

	/// <summary>
	/// Shows the gathered amount for 2.1 seconds and blocks further gathers until it is hidden.
	/// </summary>
	IEnumerator Coroutine_Gather_Resource_under()
	{
		WaitForSeconds kWait_gather = new WaitForSeconds(2.1f);
		
		bGaterDisplay = true;
		
		count_fx_get_under.text = "+" + CGame.ConvertToString(TempleRoom.iAccumulatedGoods);
		
		fx_get_under.SetActive(true);
		
		
		yield return kWait_gather;
		
		bGaterDisplay = false;
		
		fx_get_under.SetActive(false);
	}


	void Invoke_btn_full_under(GameObject kGo)
	{
		SetFullStoragePopup();
	}

	void Invoke_btn_upgrade_under(GameObject kGo)
	{
		SetIncreasePopCoin();
	}

	/// <summary>
	/// Walks iUserCatID, skipping zero IDs, until iCurrentCatCnt cats are counted. Each cat adds
	/// iProduceCoinHour_Cur × 1800, so a rate of 2 adds 3600.
	/// </summary>
	void SetDisplayUnderPerHour()
	{
		ulong CoinPerHour = 0;
		int i = 0;
		int m = 0;
		while(m < TempleRoom.iCurrentCatCnt)
		{
			while(TempleRoom.iUserCatID[i] == 0)
			{
				i++;
				if(i >= TempleRoom.iUserCatID.Length)break;
			}
			CatSlot kRoomCat = kDef.FindCatSlot(TempleRoom.iUserCatID[i]);
			
			CoinPerHour += (kRoomCat.iProduceCoinHour_Cur * (60 * 30));//30분당
			
			i++;
			m++;
		}
	}

	/// <summary>
	/// ex_floor is the number of floors already opened (0–3). Covers remain on unopened floors, and
	/// only the next floor to open gets its expansion button and lock image; at 3 everything is
	/// hidden.
	/// </summary>
	void SetUnderRoomEntry(int ex_floor)
	{
		GameObject kPopupExpansionInfoBtn = null;

		int need_gold = 0;
		int iCost = 0;
		iCost = 250 * (4 - ex_floor);

		switch( ex_floor )
		{
		case 0:
			under_bg_floor_expansion_01.SetActive(true);
			under_bg_floor_expansion_02.SetActive(true);
			under_bg_floor_expansion_03.SetActive(true);
			kPopupExpansionInfoBtn = FindUnderExpansionBtn(under_floor_01).transform.FindChild("img_lock_01").gameObject;
			FindUnderExpansionBtn(under_floor_01).SetActive(true);
			FindUnderExpansionBtn(under_floor_02).SetActive(false);
			FindUnderExpansionBtn(under_floor_03).SetActive(false);
			break;
		case 1:
			under_bg_floor_expansion_01.SetActive(false);
			under_bg_floor_expansion_02.SetActive(true);
			under_bg_floor_expansion_03.SetActive(true);
			FindUnderExpansionBtn(under_floor_01).SetActive(false);
			kPopupExpansionInfoBtn = FindUnderExpansionBtn(under_floor_02).transform.FindChild("img_lock_01").gameObject;
			FindUnderExpansionBtn(under_floor_02).SetActive(true);
			FindUnderExpansionBtn(under_floor_03).SetActive(false);
			break;
		case 2:
			under_bg_floor_expansion_01.SetActive(false);
			under_bg_floor_expansion_02.SetActive(false);
			under_bg_floor_expansion_03.SetActive(true);
			FindUnderExpansionBtn(under_floor_01).SetActive(false);
			FindUnderExpansionBtn(under_floor_02).SetActive(false);
			FindUnderExpansionBtn(under_floor_03).SetActive(true);
			kPopupExpansionInfoBtn = FindUnderExpansionBtn(under_floor_03).transform.FindChild("img_lock_01").gameObject;
			break;
		case 3:
			under_bg_floor_expansion_01.SetActive(false);
			under_bg_floor_expansion_02.SetActive(false);
			under_bg_floor_expansion_03.SetActive(false);
			FindUnderExpansionBtn(under_floor_01).SetActive(false);
			FindUnderExpansionBtn(under_floor_02).SetActive(false);
			FindUnderExpansionBtn(under_floor_03).SetActive(false);
			
			break;
			
		}

		if(kPopupExpansionInfoBtn != null)
		{
			kPopupExpansionInfoBtn.SetActive(true);
			// Rebinding without duplicates, since this runs each time the room is shown.
			UIEventListener.Get(kPopupExpansionInfoBtn).onClick -= Invoke_btn_expansion_under;
			UIEventListener.Get(kPopupExpansionInfoBtn).onClick += Invoke_btn_expansion_under;
		}
	}

	void Invoke_btn_expansion_under(GameObject kGo)
	{
		// Expansion cannot start while another popup is open.
		if (bPopup) return;

		SetExpandPop(Expansion_direction_under);
	}

	void Expansion_direction_under()
	{
		StartCoroutine(Coroutine_Expansion_Under());
	}

	/// <summary>
	/// iActivate_number still holds the opened-floor count from SetUnderRoom, which is also the
	/// index of the floor being opened. After one wait the open animation plays; after four more
	/// its cover is hidden, and after four more the popup flag is cleared and the room is rebuilt.
	/// </summary>
	IEnumerator Coroutine_Expansion_Under()
	{
		yield return kWait_05sec;

		// 확장 연출 재생
		if (iActivate_number == 0)
		{
			expansion_ani_floor_01_under.Play("expansion_open");
		}
		else if (iActivate_number == 1)
		{
			expansion_ani_floor_02_under.Play("expansion_open");
		}
		else if (iActivate_number == 2)
		{
			expansion_ani_floor_03_under.Play("expansion_open");
		}

		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;

		if (iActivate_number == 0)
		{
			under_bg_floor_expansion_01.SetActive(false);
		}
		else if (iActivate_number == 1)
		{
			under_bg_floor_expansion_02.SetActive(false);
		}
		else if (iActivate_number == 2)
		{
			under_bg_floor_expansion_03.SetActive(false);
		}

		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;
		yield return kWait_05sec;

		bPopup = false;

		InserRoomRefresh();
	}

	GameObject FindUnderExpansionBtn(GameObject kGo)
	{
		return FindProduceExpansionBtn(kGo);
	}

	public void SetUnderRoom()
	{
		// The ProduceFloorSet results are summed into the opened-floor count that
		// SetUnderRoomEntry and Coroutine_Expansion_Under use.
		iActivate_number = 0;

		// Same stances as the grove: 1 holds floors 1–3, 2 holds 4–6 and 3 holds 7–9.
		if (FloorStance == 1)
		{
			iActivate_number += ProduceFloorSet(1, under_floor_01);
			iActivate_number += ProduceFloorSet(2, under_floor_02);
			iActivate_number += ProduceFloorSet(3, under_floor_03);

			bg_under_01.SetActive(true);
			bg_under_02.SetActive(false);
		}
		else if (FloorStance == 2)
		{
			iActivate_number += ProduceFloorSet(4, under_floor_01);
			iActivate_number += ProduceFloorSet(5, under_floor_02);
			iActivate_number += ProduceFloorSet(6, under_floor_03);

			bg_under_01.SetActive(false);
			bg_under_02.SetActive(true);
		}
		else if (FloorStance == 3)
		{
			// Stance 3 leaves both background objects as they were.
			iActivate_number += ProduceFloorSet(7, under_floor_01);
			iActivate_number += ProduceFloorSet(8, under_floor_02);
			iActivate_number += ProduceFloorSet(9, under_floor_03);
		}

		SetUnderRoomEntry(iActivate_number);

		// Scroll mode 1 selects the face grid used for this room.
		iScrollMode = 1;
		SetFaceGrid(iScrollMode, iSortMode, iSortMode2);

		under_text_max.text = CGame.ConvertToString(TempleRoom.iAccumulated_Max);
	}

	/// <summary>
	/// The bar follows stored goods unless a gather is in progress. The 100% label is set only when
	/// goods exactly equal the maximum, and other fill levels leave it unchanged here.
	/// </summary>
	void Update_under_bar()
	{
		if (!bResourceGet)
			under_bar_storage.value = (float)TempleRoom.iAccumulatedGoods / (float)TempleRoom.iAccumulated_Max;
		if (under_bar_storage.value == 1)
			under_bar_text_count.text = "100%";
	}
}
