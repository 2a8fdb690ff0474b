/*
 * Loads the game's data tables from text assets when the component wakes, and answers lookups over
 * the row arrays it builds. Awake runs InitTable, which calls one loader per table. Each loader
 * splits its asset into lines and comma-separated cells, restores escaped commas, parses cells by
 * fixed column position into a new row object, and stores the finished array in a public field. A
 * row keeps the index of its source line, so skipped blank lines leave null slots, which the
 * getters either step over or treat as the end of the data. Most getters scan linearly and return
 * null with a logged message on a miss, and the array getters copy runs of rows that share a key.
 * A separate public loader reads tab-separated cut-in scripts through a quote-aware line splitter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// One instance holds every table. Other code reads the public arrays directly or calls the
/// getters, and both only work after Awake has filled the arrays. InitTable replaces each array it
/// loads, so anything assigned to those fields before Awake is overwritten.
/// </summary>
public class TableInfo : MonoBehaviour 
{
	public TableInfo_pattern[]			kInfo_pattern;
	public Tableinfo_score[]			kInfo_score;
	public TableInfo_sound[]			kInfo_sound;
	public TableInfo_resource[]			kInfo_resource;
	public TableInfo_stage[]			kInfo_stage;
	public TableInfo_enemy[]			kInfo_enemy;
	public TableInfo_manage[]			kInfo_manage;
	public TableInfo_Text[]				kInfo_text;
	


	// new define
	public TableInfo_cat[]				kInfo_cat;
	/// <summary>
	/// Rows that share an iID must sit next to each other. GetTableInfo_catname_array copies a
	/// contiguous run that starts at the first match.
	/// </summary>
	public TableInfo_catname[]			kInfo_catname;
	/// <summary>
	/// Rows of one iCastID form a consecutive block. The first row's iGroupCnt gives the block
	/// length used by GetTableInfo_cast_model_array.
	/// </summary>
	public TableInfo_cast_model[]		kInfo_cast_model;
	/// <summary>
	/// Uses the same block layout as kInfo_cast_model. GetTableInfo_cast_param returns only the
	/// first row of a block, while the array getter returns the whole block.
	/// </summary>
	public TableInfo_cast_param[]		kInfo_cast_param;
	public TableInfo_grade[]			kInfo_grade;
	/// <summary>
	/// Rows of one growth iID are expected in level order. GetTableInfo_growth stops scanning an ID
	/// when it reaches that ID's level-5 row.
	/// </summary>
	public TableInfo_growth[]			kInfo_growth;
	public TableInfo_room[]				kInfo_room;
	public TableInfo_scout[]			kInfo_scout;
	/// <summary>
	/// GetTableInfo_system returns the first non-null row of this array whatever ID it is given, so
	/// only one row is ever served through it.
	/// </summary>
	public TableInfo_system[]			kInfo_system;
	/// <summary>
	/// GetTableInfo_skill treats ID 0 as "no skill" and never searches this array for it.
	/// </summary>
	public TableInfo_skill[]			kInfo_skill;
	/// <summary>
	/// Must be sorted by ascending iID, because GetTableInfo_number does a threshold search that
	/// depends on that order.
	/// </summary>
	public TableInfo_number[]			kInfo_number;
	public TableInfo_model[]			kInfo_model;
	public TableInfo_customize[]		kInfo_customize;
	public TableInfo_contents[]			kInfo_contents;
	public TableInfo_contest[]			kInfo_contest;

	public TableInfo_animation[]		kInfo_animation;
	public TableInfo_catface[]			kInfo_catface;
	public TableInfo_tutorial[]			kInfo_tutorial;
	/// <summary>
	/// The collection loader allocates this array one slot shorter than the line count, unlike the
	/// other tables.
	/// </summary>
	public TableInfo_collection[]		kInfo_collection;
	public TableInfo_adgem[]			kInfo_adgem;

	public TableInfo_cash[]				kInfo_cash;
	/// <summary>
	/// Quest rows are grouped. GetTableInfo_quest_array copies iGroupCnt consecutive rows starting
	/// at the first row in a numeric ID range.
	/// </summary>
	public TableInfo_quest[]			kInfo_quest;
	public TableInfo_guide[]			kInfo_guide;
	public TableInfo_coupon[]			kInfo_coupon;
	public TableInfo_facehead[]			kInfo_facehead;
	/// <summary>
	/// Rows are grouped by iLevel. GetTableInfo_questlistArray sizes its result from the iGroupCnt
	/// of the first row at the requested level.
	/// </summary>
	public TableInfo_questlist[]		kInfo_questlist;
	public TableInfo_questitem[]		kInfo_questitem;
	public TableInfo_questexp[]			kInfo_questexp;

	/// <summary>
	/// Loading in Awake makes the tables ready before any Start runs on objects loaded with the
	/// same scene, so other components can query them from their own Start.
	/// </summary>
	void Awake()
	{
		InitTable();
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Each loader reads only its own asset and writes only its own field, so the order of these
	/// calls creates no dependency between tables. If any asset fails to load or parse, the
	/// exception ends InitTable and every later table in the list stays unset.
	/// </summary>
	private void InitTable()
	{
		print("InitTable");
		
		LoadDataTable_cat();
		LoadDataTable_catname();
		LoadDataTable_grade();
		LoadDataTable_growth();
		
		LoadDataTable_resource();
		LoadDataTable_room();
		LoadDataTable_scout();
		
		LoadDataTable_system();
		LoadDataTable_skill();

		LoadDataTable_cast_param();
		LoadDataTable_cast_model();
			
		LoadDataTable_number();
		LoadDataTable_model();
		
		LoadDataTable_customize();
		
		LoadDataTable_contents();
		LoadDataTable_contest();
		
		LoadDataTable_animation();
		LoadDataTable_catface();
		
		LoadDataTable_sound();
		
		LoadDataTable_text();
		LoadDataTable_tutorial();
		
		LoadDataTable_collection();
		LoadDataTable_adgem();
		LoadDataTable_cash();
		
		LoadDataTable_quest();
		LoadDataTable_guide();
		LoadDataTable_coupon();
		LoadDataTable_facehead();
		
		LoadDataTable_questexp();
		LoadDataTable_questlist();
		LoadDataTable_questitem();
	}

	//----------------new---------------start-

	public TableInfo_tutorial GetTableInfo_tutorial(int _index)
	{
		// Linear scan that returns the first row whose iID matches, skipping null slots left by
		// blank lines. When nothing matches it logs and returns null, so callers must check the
		// result.
		foreach (TableInfo_tutorial info in kInfo_tutorial)
		{
			if(info != null)
				if(info.iID == _index)
					return info;
		}
		
		print("ERROR TableInfo_tutorial : ID " + _index);
		return null;
	}

	/// <summary>
	/// Uses the same first-match scan on iID. If the asset repeats an ID, the row from the earliest
	/// line wins.
	/// </summary>
	public TableInfo_questitem GetTableInfo_questitem(int _index)
	{
		foreach (TableInfo_questitem info in kInfo_questitem)
		{
			if(info != null)
				if(info.iID == _index)
					return info;
		}
		
		print("ERROR TableInfo_questitem : ID " + _index);
		return null;
	}

	/// <summary>
	/// Matches on iLevel, the value the questexp loader reads from column 0, so _index is a level
	/// number here.
	/// </summary>
	public TableInfo_questexp GetTableInfo_questexp(int _index)
	{
		foreach (TableInfo_questexp info in kInfo_questexp)
		{
			if(info != null)
				if(info.iLevel == _index)
					return info;
		}
		
		print("ERROR TableInfo_questexp : ID " + _index);
		return null;
	}

	/// <summary>
	/// First-match scan on iID. The array getter below selects by iLevel instead.
	/// </summary>
	public TableInfo_questlist GetTableInfo_questlist(int _index)
	{
		foreach (TableInfo_questlist info in kInfo_questlist)
		{
			if(info != null)
				if(info.iID == _index)
					return info;
		}
		
		print("ERROR TableInfo_questlist : ID " + _index);
		return null;
	}

	/// <summary>
	/// Returns every row of one quest level in table order. The length comes from the iGroupCnt of
	/// the first row at that level. Example: rows at indices 10, 11 and 12 have iLevel 2, and row
	/// 10 has iGroupCnt 3; asking for level 2 gives those three rows. If no row has the level, size
	/// stays 0 and the result is an empty array.
	/// </summary>
	public TableInfo_questlist[] GetTableInfo_questlistArray(int _level)
	{
		// The result length taken from the group count. It stays 0 when the level is absent.
		int size = 0;
		// The next free slot in the result, which is also the number of rows copied so far.
		int arrayIndex = 0;

		// tb_questlist 항목의 개수를 받는다.
		for(int i = 0; i < kInfo_questlist.Length-1; i++)
		{
			// This loop stops one slot short of the end and reads iLevel without a null check, so
			// it relies on no blank line appearing before the first row of the requested level.
			if(kInfo_questlist[i].iLevel == _level)
			{
				size = kInfo_questlist[i].iGroupCnt;
				break;
			}
		}

		// tb_questlist 테이블의 항목 개수만큼 array 를 생성한다.
		TableInfo_questlist[] array = new TableInfo_questlist[size];

        // A null slot ends the copy, so matching rows after a blank line are not collected.
        // Matching rows do not need to be adjacent here, unlike in the other array getters.
        for(int k = 0; k < kInfo_questlist.Length-1; k ++)
        {
            if (kInfo_questlist[k] == null)
                break;
            
            if (kInfo_questlist[k].iLevel == _level)
            {
				array[arrayIndex] = new TableInfo_questlist();
				array[arrayIndex] = kInfo_questlist[k];

                arrayIndex++;

				// Once iGroupCnt rows are copied, any further rows of the same level are left out.
				// If fewer exist, the tail of the result stays null.
				if(arrayIndex == size)
				{
					break;
				}
            }
		}
		
		return array;
	}
	// Number
	public TableInfo_number GetTableInfo_number(int iZeroCnt)
	{
		// Returns the last row whose iID is not greater than iZeroCnt. This assumes rows are
		// sorted by ascending iID. Example: with ids 0, 3, 6, an input of 4 gives the row with id
		// 3, and an input below the first id gives the first row. The null slot of the empty last
		// line ends the rows, so an input at or above the last id gives the last row.
		for(int i = 0; i < kInfo_number.Length ; i++)
		{
            if(kInfo_number[i] == null || kInfo_number[i].iID > iZeroCnt )
			{
				if(i == 0)
					return kInfo_number[i];
				
				return kInfo_number[i - 1];
			}			
		}
		
		// Reached only when no slot is null and no iID exceeds iZeroCnt, as with an asset whose
		// last line has no trailing newline. An empty array also ends here.
		print("ERROR TableInfo_number : ID " + iZeroCnt);
		return null;
	}

	// System
	public TableInfo_system GetTableInfo_system(int iSourceID)
	{
		
		// iSourceID only appears in the log message. The result is the first non-null row, so this
		// table is served as a single row.
		foreach (TableInfo_system info in kInfo_system)
		{
			if(info != null)
				return info;
		}
		
		print("ERROR TableInfo_manage : ID " + iSourceID);
		return null;
	}

	//customize
	public TableInfo_customize[] GetTableInfo_Custome_Cagegory(int category)
	{
		// Works in two passes. It first records the IDs of the rows in the category, then resolves
		// each ID through GetTableInfo_customize. With duplicate IDs, each entry is therefore the
		// earliest row carrying that ID, not necessarily the row that matched the category.
		TableInfo_customize[] array;
		int iCnt = 0;
		ArrayList arList = new ArrayList();
		// The scan stops one slot before the end, which is the slot a trailing newline leaves
		// null. It reads iCategory without a null check, so the rows before that slot must not
		// include blank lines.
		for(int i = 0; i < kInfo_customize.Length - 1;  i ++)
		{
			if(kInfo_customize[i].iCategory == category)
			{
				arList.Add(kInfo_customize[i].iID);
				iCnt ++;
			}
		}
		
		// The length equals the number of matches, so a category with no rows gives an empty
		// array.
		array = new TableInfo_customize[iCnt];
		for(int i = 0; i < iCnt; i ++)
		{
		
			array[i] = new TableInfo_customize();
			// arList holds boxed ints, so the cast unboxes the stored ID before the lookup.
			array[i] = GetTableInfo_customize((int)arList[i]);	
		}
	
		print("ERROR TableInfo_customize : ID " + category);
		return array;
	}

	//animation	
	public TableInfo_animation GetTableInfo_animation(int iSourceID)
	{
		// Unlike most getters here, a miss returns null without logging anything.
		foreach (TableInfo_animation info in kInfo_animation)
		{
			if(info != null)
			{
				if(info.iID == iSourceID)
					return info;
			}
		}
		
		return null;
	}
	
	// catface
	public TableInfo_catface GetTableInfo_catface(int iSourceID)
	{
		// First-match scan on iID. A miss is logged and returns null.
		foreach (TableInfo_catface info in kInfo_catface)
		{
			if(info != null)
			{
				if(info.iID == iSourceID)
					return info;
			}
		}
		
		print("ERROR TableInfo_catface : ID " + iSourceID);
		return null;
	}

	// guide
	public TableInfo_guide GetTableInfo_guide(int iSourceID)
	{
		// First-match scan on iID over the guide rows.
		foreach (TableInfo_guide info in kInfo_guide)
		{
			if(info != null)
			{
				if(info.iID == iSourceID)
					return info;
			}
		}
		
		print("ERROR TableInfo_guide : ID " + iSourceID);
		return null;
	}

	//model
	public TableInfo_model GetTableInfo_model(int iSourceID)
	{
		// Like the animation getter, a miss returns null silently.
		foreach (TableInfo_model info in kInfo_model)
		{
			if(info != null)
			{
				if(info.iID == iSourceID)
					return info;
			}
		}
		
		return null;
	}

	// facehead
	public TableInfo_facehead GetTableInfo_facehead(int iSourceID)
	{
		// Matches on IID, the field the facehead loader fills from column 0.
		foreach (TableInfo_facehead info in kInfo_facehead)
		{
			if(info != null)
			{
				if(info.IID == iSourceID)
					return info;
			}
		}
		
		print("ERROR TableInfo_facehead : ID " + iSourceID);
		return null;
	}
	
	//cash
	public TableInfo_cash GetTableInfo_cash(int iSourceID)
	{
		// First-match scan on iID over the cash rows.
		foreach (TableInfo_cash info in kInfo_cash)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_cash : ID " + iSourceID);
		return null;
	}
	
	//collection
	public TableInfo_collection GetTableInfo_collection(int iSourceID)
	{
		// Looks up one collection row by iID. The two getters below select by page and by unlock
		// grade.
		foreach (TableInfo_collection info in kInfo_collection)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_collection : ID " + iSourceID);
		return null;
	}
	/// <summary>
	/// First-match scan on iID over the adgem rows.
	/// </summary>
	public TableInfo_adgem GetTableInfo_adgem(int iSourceID)
	{
		foreach (TableInfo_adgem info in kInfo_adgem)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_adgem : ID " + iSourceID);
		return null;
	}
		
	//collection
	public TableInfo_collection[] GetTableInfo_collection_page(int iPage)
	{
		// Returns a fixed six-slot array. Matching rows fill it from index 0 in table order and
		// the remaining slots stay null, so a caller should stop at the first null. The code
		// relies on a page holding at most six rows.
		TableInfo_collection[] tempArray = new TableInfo_collection[6];
		int iCnt = 0;
		foreach (TableInfo_collection info in kInfo_collection)
		{
			if(info != null)			
				if(info.iPage == iPage)
				{
					// The post-increment writes at the current count and then advances it.
					tempArray[iCnt++] = info;
				}
			
		}		
		return tempArray;

	}
	
	/// <summary>
	/// Counts the matches first to size the result exactly, then fills it in a second pass in table
	/// order. A grade with no rows gives an empty array.
	/// </summary>
	public TableInfo_collection[] GetTableInfo_collection_grade(int iGrade)
	{
		int ArraySize = 0;
		// This counting loop covers every slot without a null check, so it relies on the
		// collection array having no null slot. The loader's one-short allocation is what drops
		// the trailing blank line.
		for(int i = 0 ; i < kInfo_collection.Length ; i++)
		{
			if(kInfo_collection[i].iUnlockGrade == iGrade)
				ArraySize ++;
		}
		TableInfo_collection[] tempArray = new TableInfo_collection[ArraySize];
		int iCnt = 0;
		foreach (TableInfo_collection info in kInfo_collection)
		{
			if(info != null)			
				if(info.iUnlockGrade == iGrade)
					tempArray[iCnt++] = info;			
		}
		
		return tempArray;
	}

	// Contents
	public TableInfo_contents GetTableInfo_contents(int iSourceID)
	{
		// First-match scan on iID over the contents rows.
		foreach (TableInfo_contents info in kInfo_contents)
		{
			if(info != null)
			{
				if(info.iID == iSourceID)
					return info;
			}
		}
		
		print("ERROR TableInfo_Model : ID " + iSourceID);
		return null;
	}

	// CONTEST
	public TableInfo_contest GetTableInfo_contest(int iSourceID)
	{
		// First-match scan on iID over the contest rows.
		foreach (TableInfo_contest info in kInfo_contest)
		{
			if(info != null)
			if(info.iID == iSourceID)
				return info;
		}
		
		print("ERROR TableInfo_contest : ID " + iSourceID);
		return null;
	}

	/// <summary>
	/// First-match scan on iID over the scout rows.
	/// </summary>
	public TableInfo_scout GetTableInfo_scout(int iSourceID)
	{
		foreach (TableInfo_scout info in kInfo_scout)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_scout : ID " + iSourceID);
		return null;
	}
	/// <summary>
	/// Matches on IID, which the coupon loader fills from column 0.
	/// </summary>
	public TableInfo_coupon GetTableInfo_coupon(int iSourceID)
	{
		foreach (TableInfo_coupon info in kInfo_coupon)
		{
			if(info != null)
				if(info.IID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_coupon : ID " + iSourceID);
		return null;
	}
	/// <summary>
	/// First-match lookup by iID. GetTableInfo_Custome_Cagegory also resolves its IDs through this
	/// method.
	/// </summary>
	public TableInfo_customize GetTableInfo_customize(int iSourceID)
	{
		foreach (TableInfo_customize info in kInfo_customize)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_customize : ID " + iSourceID);
		return null;
	}
	
	/// <summary>
	/// Matches on iModelID. If several customize rows use the same model, the row from the earliest
	/// line is returned.
	/// </summary>
	public TableInfo_customize GetTableInfo_customize_ToModelID(int iModelID)
	{
		foreach (TableInfo_customize info in kInfo_customize)
		{
			if(info != null)
				if(info.iModelID == iModelID)
					return info;
		}
		
		print("ERROR TableInfo_customize : ID " + iModelID);
		return null;
	}



	//quest
	public TableInfo_quest GetTableInfo_quest(int iID)
	{
		// First-match scan on iID over the quest rows.
		foreach (TableInfo_quest info in kInfo_quest)
		{
			if(info != null)
				if(info.iID == iID)
					return info;
		}
		
		print("ERROR TableInfo_quest : ID " + iID);
		return null;
	}
	
	/// <summary>
	/// Finds the first row whose iID lies strictly between iSourceID and iSourceID + 100000, then
	/// copies that row and the iGroupCnt - 1 rows after it. Example: with iSourceID 300000 and rows
	/// 300001, 300002 and 300003, where the first has iGroupCnt 3, all three are returned. A row
	/// whose iID equals iSourceID does not match, because the difference must be above 0. Returns
	/// null when nothing falls in the range.
	/// </summary>
	public TableInfo_quest[] GetTableInfo_quest_array(int iSourceID)
	{
		TableInfo_quest[] array = null;
		for(int i = 0; i < kInfo_quest.Length; i++)
		{
			// A null slot ends the search, so rows that come after a blank line are never found.
			if( kInfo_quest[i] == null)
				break;
			
			if( kInfo_quest[i].iID - iSourceID < 100000 && kInfo_quest[i].iID - iSourceID > 0)
			{
				array = new TableInfo_quest[ kInfo_quest[i].iGroupCnt];
				// The group must occupy consecutive slots starting at the match. Only the first
				// row's iGroupCnt decides how many slots are copied.
				for(int j = i; j < array.Length + i; j ++ )
				{
					array[j - i] = new TableInfo_quest();
					array[j - i] =  kInfo_quest[j];
				}
				
				return array;
			}
		}
		return array;
	}

	//cast_param
	public TableInfo_cast_param[] GetTableInfo_cast_param_array(int iSourceID)
	{
		// Block copy keyed on iCastID. The first row with that cast ID supplies iGroupCnt, and the
		// result is that many consecutive rows. Example: rows at indices 4 to 6 have iCastID 7 and
		// row 4 has iGroupCnt 3, so asking for 7 gives those three rows. Returns null if no row
		// matches before the first null slot.
		TableInfo_cast_param[] array = null;
		for(int i = 0; i < kInfo_cast_param.Length-1; i++)
		{
			if( kInfo_cast_param[i] == null)
				break;
			
			if( kInfo_cast_param[i].iCastID == iSourceID)
			{
				array = new TableInfo_cast_param[ kInfo_cast_param[i].iGroupCnt];
				for(int j = i; j < array.Length + i; j ++ )
				{
					array[j - i] = new TableInfo_cast_param();
					array[j - i] =  kInfo_cast_param[j];
				}
				
				return array;
			}
		}
		return array;
	}
	
	/// <summary>
	/// Returns only the first row of the cast ID's block. Use GetTableInfo_cast_param_array to get
	/// the whole group.
	/// </summary>
	public TableInfo_cast_param GetTableInfo_cast_param(int iSourceID)
	{
		foreach (TableInfo_cast_param info in kInfo_cast_param)
		{
			if(info != null)
				if(info.iCastID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_room : ID " + iSourceID);
		return null;
	}
		
	//cast_model
	public TableInfo_cast_model[] GetTableInfo_cast_model_array(int iSourceID)
	{
		// Same block copy as the cast_param version, except that the scan may run to the last slot
		// of the array.
		TableInfo_cast_model[] array = null;
		for(int i = 0; i < kInfo_cast_model.Length; i++)
		{
			if( kInfo_cast_model[i] == null)
				break;
			
			if( kInfo_cast_model[i].iCastID == iSourceID)
			{
				array = new TableInfo_cast_model[ kInfo_cast_model[i].iGroupCnt];
				for(int j = i; j < array.Length + i; j ++ )
				{
					array[j - i] = new TableInfo_cast_model();
					array[j - i] =  kInfo_cast_model[j];
				}  
				
				return array;
			}
		}
		return array;
	}

	//room
	public TableInfo_room GetTableInfo_room(int iSourceID)
	{
		// First-match scan on iID over the room rows.
		foreach (TableInfo_room info in kInfo_room)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_room : ID " + iSourceID);
		return null;
	}
		
	//growth
	public TableInfo_growth GetTableInfo_growth(int iSourceID, int _level)
	{
		// Scans the rows of one growth ID for the requested level. Reaching that ID's level-5 row
		// ends the search, so a row of the same ID listed after it is never reached. Example: ID
		// 20 has levels 1 to 5 in order; _level 3 returns the third of those rows, while _level 6
		// logs and returns null.
		for(int i = 0; i < kInfo_growth.Length ; i++)
		{
			if(kInfo_growth[i] != null && kInfo_growth[i].iID == iSourceID)
			{
				if(kInfo_growth[i].iLevel == _level)
					return kInfo_growth[i];
				
				if(kInfo_growth[i].iLevel == 5)
					break;
			}
		}
		print("ERROR TableInfo_growth : ID " + iSourceID + "\tLevel" + _level);
		return null;
	}
	//grade
	public TableInfo_grade GetTableInfo_grade(int iSourceID)
	{
		// Matches on iGrade, the value the grade loader reads from column 0.
		foreach (TableInfo_grade info in kInfo_grade)
		{
			if(info != null)
				if(info.iGrade == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_grade : ID " + iSourceID);
		return null;
	}
	

	//catname
	public TableInfo_catname[] GetTableInfo_catname_array(int iSourceID)
	{
		// Counts every row with the ID, then copies that many consecutive rows starting at the
		// first match. The ID's rows must therefore be adjacent, or the copied block would take in
		// rows of other IDs. An ID with no rows gives an empty array.
		int size = 0;
		for(int i = 0  ; i <  kInfo_catname.Length - 1 ; i++)
		{
			if(kInfo_catname[i].iID == iSourceID)
				size ++;
		}
		
		TableInfo_catname[] array = new TableInfo_catname[size];
		for(int i = 0; i <  kInfo_catname.Length ; i++)
		{
			if( kInfo_catname[i] == null )
				break;
				
			if(kInfo_catname[i].iID == iSourceID)
			{
				// The copy length is the count from the first loop, not a group-count column as in
				// the other array getters.
				for(int j = i; j < array.Length + i; j ++ )
				{
					array[j - i] = new TableInfo_catname();
					array[j - i] =  kInfo_catname[j];
				}
				
				break;
			}
		}
		
		return array;
	}
		
	//catname
	public TableInfo_catname GetTableInfo_catname(int iSourceID)
	{
		// Returns only the first name row for the ID. Use the array getter to get all of them.
		foreach (TableInfo_catname info in kInfo_catname)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_catname : ID " + iSourceID);
		return null;
	}
	
	public TableInfo_catname GetTableInfo_catname_index(int iIndex)
	{
		// Matches on iIndex, which the catname loader reads from column 3 rather than the ID
		// column.
		foreach (TableInfo_catname info in kInfo_catname)
		{
			if(info != null)
				if(info.iIndex == iIndex)
					return info;
		}
		
		print("ERROR TableInfo_catname : ID " + iIndex);
		return null;
	}


	//cat
	public TableInfo_cat GetTableInfo_cat(int iSourceID)
	{
		// First-match scan on iID over the cat rows.
		foreach (TableInfo_cat info in kInfo_cat)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_cat : ID " + iSourceID);
		return null;
	}


	//----------------new---------------end--

	//------------original ----------start-

	// Text
	public TableInfo_Text GetTableInfo_text(int iSourceID)
	{
		// First-match scan on iID. The text cells already have their \c and \m escapes resolved by
		// the loader.
		foreach (TableInfo_Text info in kInfo_text)
		{
			if(info != null)
			if(info.iID == iSourceID)
				return info;
		}
		
		print("ERROR TableInfo_Text : ID " + iSourceID);
		return null;
	}
	// Manage
	public TableInfo_manage GetTableInfo_manage(int iSourceID)
	{
		// iSourceID only appears in the log message. The first non-null row is returned, as with
		// the system table.
		foreach (TableInfo_manage info in kInfo_manage)
		{
			if(info != null)
				return info;
		}
		
		print("ERROR TableInfo_manage : ID " + iSourceID);
		return null;
	}
	// Pattern
	public TableInfo_pattern GetTableInfo_pattern(int iSourceID)
	{
		// First-match scan on iID over the pattern rows.
		foreach (TableInfo_pattern info in kInfo_pattern)
		{
			if(info != null)
			{
				if(info.iID == iSourceID)
					return info;
			}
		}
		
		print("ERROR TableInfo_pattern : ID " + iSourceID);
		return null;
	}
	//sound
	public TableInfo_sound GetTableInfo_sound(int iSourceID)
	{
		// First-match scan on iID over the sound rows.
		foreach (TableInfo_sound info in kInfo_sound)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_sound : ID " + iSourceID);
		return null;
	}
	//score
	public Tableinfo_score GetTableInfo_score(int iSourceID)
	{
		// Matches on iGrade rather than an ID field.
		foreach (Tableinfo_score info in kInfo_score)
		{
			if(info != null)
			{
				if(info.iGrade == iSourceID)
					return info;
			}
		}
		
		print("ERROR Tableinfo_score : ID " + iSourceID);
		return null;
	}

	// resource
	public TableInfo_resource GetTableInfo_resource(int iSourceID)
	{
		// First-match scan on iID over the resource rows.
		foreach (TableInfo_resource info in kInfo_resource)
		{
			if(info != null)
				if(info.iID == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_resource : ID " + iSourceID);
		return null;
	}

	// enemy
	public TableInfo_enemy GetTableInfo_enemy(int iSourceID)
	{
		// Matches on iIndex, the value the enemy loader reads from column 0.
		foreach (TableInfo_enemy info in kInfo_enemy)
		{
			if(info != null)
				if(info.iIndex == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_enemy : ID " + iSourceID);
		return null;
	}

	// stage
	public TableInfo_stage GetTableInfo_stage(int iSourceID)
	{
		// Matches on iIndex, the value the stage loader reads from column 0.
		foreach (TableInfo_stage info in kInfo_stage)
		{
			if(info != null)
				if(info.iIndex == iSourceID)
					return info;
		}
		
		print("ERROR TableInfo_stage : ID " + iSourceID);
		return null;
	}

	// skill
	public TableInfo_skill GetTableInfo_skill(int iSourceID)
	{
		// ID 0 stands for no skill. It returns null before scanning, and without logging.
		if(iSourceID == 0)
			return null;
		
		foreach (TableInfo_skill info in kInfo_skill)
		{
			if(info != null)
			{
				if(info.iID == iSourceID)
					return info;
			}
		}
		
		print("ERROR TableInfo_skill : ID " + iSourceID);
		return null;
	}

	


	/// <summary>
	/// Resources.Load takes a path relative to a Resources folder and without a file extension, so
	/// the name "tb_cat_csv" loads table/tb_cat_csv. The as-cast yields null when the asset is
	/// missing or is not a TextAsset, and every caller then reads .text from that result.
	/// </summary>
	private TextAsset LoadTextAsset(string _txtFile)
	{
		
		return Resources.Load(  "table/"+ _txtFile ) as TextAsset;
	}
	
	
	/// <summary>
	/// Splits text into records on newlines that lie outside double-quoted blocks. A quote pair ""
	/// becomes one literal quote. An opening or closing quote is dropped, and a newline inside
	/// quotes stays part of the record. Example: a\t"x, newline, y" followed by a newline gives the
	/// single record a\tx, newline, y.
	/// </summary>
	List<string> LineSplit (string text) 
	{
		List<string> records = new List<string> ();
		int rownum = 0;
		bool bInBlock = false;
		StringBuilder ln = new StringBuilder(string.Empty);
		
		for (int i = 0; i < text.Length; i++ ) 
		{
			
			char stream = text.ElementAt(i);
			// A quote that is the final character fails this test and is appended as a literal
			// character.
			if (stream == '"' && i + 1 < text.Length) 
			{
				char stream_next = text.ElementAt(i+1);
				// Two quotes in a row: skipping the second leaves stream as one quote, which the
				// final branch appends. Example: say ""hi"" becomes say "hi".
				if (stream_next == '"') 
				{
					i++;
				}
				else if (bInBlock== false) 
				{
					// Opening quote: the quote is dropped and the character after it is handled in
					// its place, already counted as inside the block.
					bInBlock = true;
					stream = stream_next; 
					i ++;
				}
				else if (bInBlock == true) 
				{
					// Closing quote: the quote is dropped and the following character is handled
					// outside the block, so a newline right after it ends the record.
					bInBlock = false;
					stream = stream_next; 
					i ++;
				}
				
			}
			
			// A newline outside quotes ends a record. Within quotes, newlines fall through to the
			// append below and stay in the record.
			if (stream == '\n' && bInBlock == false) 
			{
				// Only a bare newline directly before this one suppresses the record. A CRLF blank
				// line has '\r' before its newline and still adds an empty record. The text must
				// not start with a newline, because i - 1 would then be -1.
				char stream_befor = text.ElementAt(i-1);
				if (stream_befor != '\n') {
					records.Add (ln.ToString ());
					ln.Remove (0, ln.Length);
					rownum++;
				}
			}
			else if ( stream == '\r' && bInBlock == false ) {
				continue;
			}
			else 
			{
				ln.Append (stream.ToString ());
			}
		}
		
		// Records are only added when a newline is reached, so text with no newline after its last
		// line drops that line.
		return records;
	}


	/// <summary>
	/// Every loader below follows this same template. It splits the asset on '\n', splits each line
	/// on ',', and skips lines whose first cell is empty. It then restores escaped commas and
	/// parses the cells by fixed position into a new row stored at the line's own index. Cells are
	/// never trimmed or unquoted, so the asset must not rely on CSV quoting.
	/// </summary>
	private void LoadDataTable_cat()
	{
		string txtFile = "tb_cat_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		// "\n"[0] is the char '\n'. Because splitting is on '\n' alone, a CRLF file keeps a '\r'
		// at the end of each line's last cell. int.Parse and float.Parse accept trailing white
		// space, so numeric cells still parse.
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		// One slot per line keeps slot indices equal to line indices. Skipped lines stay null, and
		// a trailing newline leaves the last slot null.
		TableInfo_cat[] pInfo = new TableInfo_cat[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			// An empty line splits into a single empty cell, so this skips blank lines, including
			// the one after a trailing newline.
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				// Commas inside a value are stored as the two characters \c, so the comma split
				// above leaves them intact. They are turned back into commas only after splitting,
				// so a cell written A\cB becomes A,B.
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_cat();
			
			// Reads columns 0 to 21, so each non-empty line needs 22 cells. A header line, a short
			// line or a non-numeric cell throws IndexOutOfRangeException or FormatException, and
			// that ends InitTable.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].iModelID=				int.Parse(lineValue[1]);
pInfo[i].iGrade=				int.Parse(lineValue[2]);
pInfo[i].iUpgradeType=			int.Parse(lineValue[3]);
pInfo[i].iNextLook=				int.Parse(lineValue[4]);
pInfo[i].iAttribute=			int.Parse(lineValue[5]);
pInfo[i].iGrowthID=				int.Parse(lineValue[6]);
// The produce rates use long and the fusion cost uses ulong, so those columns may exceed the int
// range. ulong.Parse rejects negative values.
pInfo[i].iProduceFoodPerHour=	long.Parse (lineValue[7]);
pInfo[i].iProduceCoinPerHour=	long.Parse (lineValue[8]);
pInfo[i].iMaxHealth=			int.Parse(lineValue[9]);		
// float.Parse follows the current culture, so the decimal separator in the asset must match the
// separator of the device's culture.
pInfo[i].fAccidentModifier=		float.Parse(lineValue[10]);	
pInfo[i].iFusionCost=			ulong.Parse(lineValue[11]);		
pInfo[i].iGetMaterialCnt=		int.Parse(lineValue[12]);
pInfo[i].iKinType=				int.Parse(lineValue[13]);
pInfo[i].iReturnType=			int.Parse(lineValue[14]);
	
pInfo[i].iConstentsID=			int.Parse(lineValue[15]);				
pInfo[i].iSkill_01=				int.Parse(lineValue[16]);								
pInfo[i].iSkill_02=				int.Parse(lineValue[17]);								
pInfo[i].iHero=					int.Parse(lineValue[18]);								
pInfo[i].iStatFood=				int.Parse(lineValue[19]);						
pInfo[i].iStatCoin=				int.Parse(lineValue[20]);
pInfo[i].iStatPlay=				int.Parse(lineValue[21]);
		}
		// The field is assigned only after every line has parsed, so an exception part-way leaves
		// the previous array in place.
		kInfo_cat = pInfo;
	}
	private void LoadDataTable_cast_model()
	{
		string txtFile = "tb_cast_model_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_cast_model[] pInfo = new TableInfo_cast_model[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_cast_model();
			
			// Four columns per line. Rows of one cast ID must be consecutive, and the first row's
			// iGroupCnt must match the size of the block.
			pInfo[i].iCastID=				int.Parse(lineValue[0]);
pInfo[i].iGroupCnt=				int.Parse(lineValue[1]);
pInfo[i].fRandomPer=			float.Parse(lineValue[2]);
pInfo[i].iModelID=				int.Parse(lineValue[3]);
		}
		kInfo_cast_model = pInfo;
	}
	private void LoadDataTable_animation()
	{
		string txtFile = "tb_animation_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_animation[] pInfo = new TableInfo_animation[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_animation();
			
			// Thirteen cells are required. Columns 1 to 12 are stored as raw strings, so under
			// CRLF endings a '\r' stays at the end of the string read from column 12 when that is
			// the last cell.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].sAniName=				(lineValue[1]);
pInfo[i].sEmotionName=			(lineValue[2]);
pInfo[i].sDummy_Name_01=		(lineValue[3]);		
pInfo[i].sDummy_Name_02=		(lineValue[4]);		
pInfo[i].sDummy_Name_03=		(lineValue[5]);		
pInfo[i].sDummy_Name_04=		(lineValue[6]);			
pInfo[i].sDummy_Name_05=		(lineValue[7]);			
pInfo[i].sDummy_Name_06=		(lineValue[8]);			
pInfo[i].sDummy_Name_07=		(lineValue[9]);		
pInfo[i].sDummy_Name_08=		(lineValue[10]);		
pInfo[i].sDummy_Name_09=		(lineValue[11]);		
pInfo[i].sDummy_Name_10=		(lineValue[12]);
		}
		kInfo_animation = pInfo;
	}
	private void LoadDataTable_catface()
	{
		string txtFile = "tb_cat_face_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_catface[] pInfo = new TableInfo_catface[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;
			
			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_catface();
			
			// Reads only columns 0 and 4. Columns 1 to 3 are not stored but must exist, because
			// index 4 needs at least five cells.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].sFaceName=				(lineValue[4]);
		}
		kInfo_catface = pInfo;
	}
	private void LoadDataTable_questitem()
	{
		string txtFile = "tb_questitem_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_questitem[] pInfo = new TableInfo_questitem[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_questitem();
			
			// Ten cells per line. The string columns from 4 onward are stored verbatim apart from
			// the \c restoration.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].iType=					int.Parse(lineValue[1]);
pInfo[i].sResource=				(lineValue[2]);
pInfo[i].iRare=					int.Parse(lineValue[3]);
pInfo[i].sNameKor=				(lineValue[4]);			
pInfo[i].sNameEng=				(lineValue[5]);			
pInfo[i].sNameJpn=				(lineValue[6]);				
pInfo[i].sInfoKor=				(lineValue[7]);			
pInfo[i].sInfoEng=				(lineValue[8]);			
pInfo[i].sInfoJpn=				(lineValue[9]);
		}
		kInfo_questitem = pInfo;
	}
	
	private void LoadDataTable_questlist()
	{
		string txtFile = "tb_questlist_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_questlist[] pInfo = new TableInfo_questlist[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_questlist();
			
			pInfo[i].iID=					int.Parse(lineValue[0]);
// iGroupCnt only matters on the first row of each level. GetTableInfo_questlistArray reads it from
// there to size its result.
pInfo[i].iGroupCnt=				int.Parse(lineValue[1]);
pInfo[i].fRandomPer=			float.Parse(lineValue[2]);
pInfo[i].iLevel=				int.Parse(lineValue[3]);
pInfo[i].sResource=				(lineValue[4]);				
pInfo[i].sNameKor=				(lineValue[5]);				
pInfo[i].sNameEng=				(lineValue[6]);				
pInfo[i].sNameJpn=				(lineValue[7]);									
pInfo[i].iTitle_Text=			int.Parse(lineValue[8]);						
pInfo[i].iEnd_Text=				int.Parse(lineValue[9]);						
pInfo[i].iQuestItem_01=			int.Parse(lineValue[10]);						
// Item counts, reward counts and iHonorExp are parsed as ulong, so negative values are rejected.
pInfo[i].iCount_01=				ulong.Parse(lineValue[11]);						
pInfo[i].iQuestItem_02=			int.Parse(lineValue[12]);						
pInfo[i].iCount_02=				ulong.Parse(lineValue[13]);						
pInfo[i].iQuestItem_03=			int.Parse(lineValue[14]);						
pInfo[i].iCount_03=				ulong.Parse(lineValue[15]);						
pInfo[i].iReward_01=			int.Parse(lineValue[16]);						
pInfo[i].iReward_Count_01=		ulong.Parse(lineValue[17]);						
pInfo[i].iReward_02=			int.Parse(lineValue[18]);						
pInfo[i].iReward_Count_02=		ulong.Parse(lineValue[19]);						
pInfo[i].iInstanCost=			int.Parse(lineValue[20]);
pInfo[i].iHonorExp=				ulong.Parse(lineValue[21]);
// Column 22 is multiplied by 60 as it is stored, so a cell holding 30 gives iEndTimeSec 1800.
pInfo[i].iEndTimeSec=			int.Parse(lineValue[22]) * 60;
		}
		kInfo_questlist = pInfo;
	}
	private void LoadDataTable_questexp()
	{
		string txtFile = "tb_questexp_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_questexp[] pInfo = new TableInfo_questexp[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_questexp();
			
			// Column 0 goes to iLevel, the key GetTableInfo_questexp searches. There is no
			// separate ID column.
			pInfo[i].iLevel=				int.Parse(lineValue[0]);
pInfo[i].iExp=					ulong.Parse(lineValue[1]);
pInfo[i].sTitleKor=				(lineValue[2]);
pInfo[i].sTitleEng=				(lineValue[3]);
pInfo[i].sTitleJpn=				(lineValue[4]);
		}
		kInfo_questexp = pInfo;
	}
	private void LoadDataTable_collection()
	{
		string txtFile = "tb_collection_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		// One slot shorter than the line count, so the asset must end with a newline whose empty
		// final line gets skipped. A data row on the last line would index past the end. With no
		// other blank lines, every slot is filled, which the unchecked scan in
		// GetTableInfo_collection_grade relies on.
		TableInfo_collection[] pInfo = new TableInfo_collection[valueLines.Length - 1];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_collection();
			
			// Ten cells per line. iPage and iUnlockGrade from columns 1 and 5 are the keys of the
			// page and grade getters.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].iPage=					int.Parse(lineValue[1]);
pInfo[i].iCatID=				int.Parse(lineValue[2]);
pInfo[i].iPriceType=			int.Parse(lineValue[3]);
pInfo[i].iValue=				ulong.Parse(lineValue[4]);
pInfo[i].iUnlockGrade=			int.Parse(lineValue[5]);
pInfo[i].sResoureName=			lineValue[6];		
pInfo[i].sCatNameKor=			lineValue[7];		
pInfo[i].sCatNameEng=			lineValue[8];		
pInfo[i].sCatNameJpn=			lineValue[9];		
		}
		kInfo_collection = pInfo;
	}

	private void LoadDataTable_coupon()
	{
		string txtFile = "tb_coupon_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_coupon[] pInfo = new TableInfo_coupon[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;
			
			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_coupon();
			
			// Column 0 is stored in IID, the field GetTableInfo_coupon compares.
			pInfo[i].IID=					int.Parse(lineValue[0]);
			pInfo[i].iCouponType=			int.Parse(lineValue[1]);
			pInfo[i].iGive=					int.Parse(lineValue[2]);
			
		}
		kInfo_coupon = pInfo;
	}
	private void LoadDataTable_adgem()
	{
		string txtFile = "tb_adgem_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_adgem[] pInfo = new TableInfo_adgem[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;
			
			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_adgem();
			
			// Five cells per line. fSelectPer is parsed with the current culture, like every float
			// column.
			pInfo[i].iID=					int.Parse(lineValue[0]);
			pInfo[i].iEventType=			int.Parse(lineValue[1]);
			pInfo[i].fSelectPer=			float.Parse(lineValue[2]);
			pInfo[i].iNeedCoolTimeMin=		int.Parse(lineValue[3]);
			pInfo[i].iPayValue=				int.Parse(lineValue[4]);
			
		}
		kInfo_adgem = pInfo;
	}
	private void LoadDataTable_facehead()
	{
		string txtFile = "tb_facehead_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_facehead[] pInfo = new TableInfo_facehead[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;
			
			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_facehead();
			
			// Column 0 goes to IID, which GetTableInfo_facehead matches.
			pInfo[i].IID=					int.Parse(lineValue[0]);
			pInfo[i].iResourceType=			int.Parse(lineValue[1]);
			pInfo[i].sResoureName =			lineValue[2];
			pInfo[i].iType = 				int.Parse(lineValue[3]);
			pInfo[i].iReference =			int.Parse(lineValue[4]);
		}
		kInfo_facehead = pInfo;
	}
	private void LoadDataTable_cash()
	{
		string txtFile = "tb_cash_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_cash[] pInfo = new TableInfo_cash[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;
			
			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_cash();
			
			
			// sPID and sCurrency are kept as raw strings. fProductPrice from column 5 is a
			// culture-dependent float.
			pInfo[i].iID=					int.Parse(lineValue[0]);
			pInfo[i].sPID=					lineValue[1];
			pInfo[i].iCurrencyType=			int.Parse(lineValue[2]);
			pInfo[i].iExchange=				int.Parse(lineValue[3]);
			pInfo[i].iGiveGem=				int.Parse(lineValue[4]);
			pInfo[i].fProductPrice=			float.Parse(lineValue[5]);
			pInfo[i].sCurrency=				lineValue[6];
		}
		kInfo_cash = pInfo;
	}
	private void LoadDataTable_quest()
	{
		string txtFile = "tb_quest_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_quest[] pInfo = new TableInfo_quest[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_quest();
			
			// Fourteen cells per line. The group layout read by GetTableInfo_quest_array depends
			// on iGroupCnt in column 1 and on the order of the lines.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].iGroupCnt=				int.Parse(lineValue[1]);
pInfo[i].fSelectPer=			float.Parse(lineValue[2]);
pInfo[i].iMissionRarity=		int.Parse(lineValue[3]);					
pInfo[i].iMissionQuality_01=	int.Parse(lineValue[4]);					
pInfo[i].iMissionQuality_02=	int.Parse(lineValue[5]);					
pInfo[i].iMissionQuality_03=	int.Parse(lineValue[6]);					
pInfo[i].iItemID=				int.Parse(lineValue[7]);					
pInfo[i].sQuestTextKor=			(lineValue[8]);					
pInfo[i].sQuestTextEng=			(lineValue[9]);					
pInfo[i].sQuestTextJpn=			(lineValue[10]);					
pInfo[i].iOneStarReward=		int.Parse(lineValue[11]);					
pInfo[i].iTwoStarReward=		int.Parse(lineValue[12]);					
pInfo[i].iThreeStarReward=		int.Parse(lineValue[13]);
		}
		kInfo_quest = pInfo;
	}
	private void LoadDataTable_guide()
	{
		string txtFile = "tb_guide_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_guide[] pInfo = new TableInfo_guide[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;
			
			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_guide();

			// Seven cells per line.
			pInfo[i].iID=					int.Parse(lineValue[0]);
			pInfo[i].iType=					int.Parse(lineValue[1]);
			pInfo[i].iStep=					int.Parse(lineValue[2]);
			pInfo[i].iNextStep=				int.Parse(lineValue[3]);				
			pInfo[i].sTutoKor=				lineValue[4];				
			pInfo[i].sTutoEng=				lineValue[5];				
			// Drops the last character of column 6. When this is the line's final cell in a CRLF
			// file, that character is the '\r' left by the split. The cell must hold at least one
			// character, or Substring throws.
			pInfo[i].sTutoJpn=				lineValue[6].Substring(0, lineValue[6].Length - 1);
		}
		kInfo_guide = pInfo;
	}
	private void LoadDataTable_model()
	{
		string txtFile = "tb_model_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_model[] pInfo = new TableInfo_model[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_model();
			
			// Five cells per line. GetTableInfo_model returns null silently for IDs not listed
			// here.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].iResourceType=			int.Parse(lineValue[1]);
pInfo[i].sResourceName=			lineValue[2];					
pInfo[i].iShowEar=				int.Parse(lineValue[3]);					
pInfo[i].iColor=				int.Parse(lineValue[4]);
		}
		kInfo_model = pInfo;
	}	
	private void LoadDataTable_contest()
	{
		string txtFile = "tb_contest_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_contest[] pInfo = new TableInfo_contest[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
				
				// Turns the two characters backslash-n into a real newline. This runs after the
				// line and comma splits, so it cannot break a row apart.
				if(lineValue[j].Contains("\\n"))
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\n","\n");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_contest();
			
			// Only columns 0 to 2 are stored, all of them numeric. iRequireScore is a ulong.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].iScoreLevel=			int.Parse(lineValue[1]);
pInfo[i].iRequireScore=			ulong.Parse(lineValue[2]);
		}
		kInfo_contest = pInfo;
	}
	private void LoadDataTable_contents()
	{
		string txtFile = "tb_contents_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_contents[] pInfo = new TableInfo_contents[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
				
				// Converts \n escapes into newlines in the same way as the contest loader.
				if(lineValue[j].Contains("\\n"))
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\n","\n");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_contents();
			
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].sContentsKor=			(lineValue[1]);
// Columns 2 and 3 each lose their last character, but column 1 does not, so each of those two
// cells must be non-empty.
pInfo[i].sContentsEng=			lineValue[2].Substring(0, lineValue[2].Length-1);
pInfo[i].sContentsJpn=			lineValue[3].Substring(0, lineValue[3].Length-1);
		}
		kInfo_contents = pInfo;
	}
	private void LoadDataTable_customize()
	{
		string txtFile = "tb_customize_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_customize[] pInfo = new TableInfo_customize[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_customize();
			
			// Seven cells per line. iCategory drives GetTableInfo_Custome_Cagegory, and iModelID
			// drives the lookup by model.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].iCategory=				int.Parse(lineValue[1]);
pInfo[i].szCategory=			(lineValue[2]);
pInfo[i].iPriceType=			int.Parse(lineValue[3]);
pInfo[i].iPriceGem=				int.Parse(lineValue[4]);
pInfo[i].iModelID=				int.Parse(lineValue[5]);
pInfo[i].iRestrictGrade=		int.Parse(lineValue[6]);
		}
		kInfo_customize = pInfo;
	}
	private void LoadDataTable_cast_param()
	{
		string txtFile = "tb_cast_param_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_cast_param[] pInfo = new TableInfo_cast_param[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_cast_param();
			
			// Four cells per line, with the same block layout as the cast_model table.
			pInfo[i].iCastID=					int.Parse(lineValue[0]);
pInfo[i].iGroupCnt=				int.Parse(lineValue[1]);
pInfo[i].fRandomPer=			float.Parse(lineValue[2]);
pInfo[i].iParamID=				int.Parse(lineValue[3]);
		}
		kInfo_cast_param = pInfo;
	}
	private void LoadDataTable_number()
	{
		string txtFile = "tb_number_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_number[] pInfo = new TableInfo_number[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_number();
			
			// Two cells per line. The lines must list iID in ascending order for the threshold
			// search in GetTableInfo_number.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].szAbb=					(lineValue[1]);
		}
		kInfo_number = pInfo;
	}
	private void LoadDataTable_catname()
	{
		string txtFile = "tb_catname_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_catname[] pInfo = new TableInfo_catname[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_catname();
			
			// Column 1 is never read. fRandomPer comes from column 2 and iIndex from column 3, so
			// each line still needs seven cells.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].fRandomPer=			float.Parse(lineValue[2]);
pInfo[i].iIndex=				int.Parse(lineValue[3]);
pInfo[i].sNameKor=				(lineValue[4]);
pInfo[i].sNameEng=				(lineValue[5]);
pInfo[i].sNameJpn=				(lineValue[6]);
		}
		kInfo_catname = pInfo;
	}
	private void LoadDataTable_grade()
	{
		string txtFile = "tb_grade_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_grade[] pInfo = new TableInfo_grade[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_grade();
			
			// Column 0 is the grade itself, which GetTableInfo_grade matches.
			pInfo[i].iGrade=					int.Parse(lineValue[0]);
pInfo[i].iFusionTimeMin=			int.Parse(lineValue[1]);
pInfo[i].iFusionReduceCost=			int.Parse(lineValue[2]);
pInfo[i].iHealthRecoveryCost=		int.Parse(lineValue[3]);
pInfo[i].fHeroPer=					float.Parse(lineValue[4]);
		}
		kInfo_grade = pInfo;
	}
	private void LoadDataTable_growth()
	{
		string txtFile = "tb_growth_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_growth[] pInfo = new TableInfo_growth[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_growth();
			
			// Nine cells per line. Each growth ID's rows should run in level order, ending at
			// level 5, for GetTableInfo_growth.
			pInfo[i].iID=					int.Parse(lineValue[0]);
pInfo[i].iLevel=				int.Parse(lineValue[1]);
pInfo[i].iNeedExp=				ulong.Parse(lineValue[2]);
pInfo[i].iSumExp=				ulong.Parse(lineValue[3]);
pInfo[i].iNeedCostFood=			ulong.Parse(lineValue[4]);
pInfo[i].fFoodBonus=			float.Parse(lineValue[5]);								
pInfo[i].fCoinBonus=			float.Parse(lineValue[6]);								
pInfo[i].fHealthBonus=			float.Parse(lineValue[7]);								
pInfo[i].iTouchCostFood=		ulong.Parse(lineValue[8]);
		}
		kInfo_growth = pInfo;
	}
	private void LoadDataTable_room()
	{
		string txtFile = "tb_room_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_room[] pInfo = new TableInfo_room[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;
			
			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_room();
			
			// Fourteen cells per line. The capacity, upgrade and experience columns are parsed as
			// ulong.
			pInfo[i].iID=					int.Parse(lineValue[0]);
			pInfo[i].iType=					int.Parse(lineValue[1]);
			pInfo[i].iLevel=				int.Parse(lineValue[2]);
			pInfo[i].iLevelMax=				int.Parse(lineValue[3]);
			pInfo[i].iResourceID=			int.Parse(lineValue[4]);
			pInfo[i].iUpgradeCost=			ulong.Parse(lineValue[5]);								
			pInfo[i].iCostType=				int.Parse(lineValue[6]);								
			pInfo[i].iCapacityCost=			ulong.Parse(lineValue[7]);								
			pInfo[i].iMaxCapacity=			ulong.Parse(lineValue[8]);
			pInfo[i].iNeedMaxGem=			int.Parse(lineValue[9]);
			pInfo[i].iEntryCapacity=		int.Parse(lineValue[10]);
			pInfo[i].fAccidentRate=			float.Parse(lineValue[11]);								
			pInfo[i].iGetExpPerHour=		ulong.Parse(lineValue[12]);
			pInfo[i].iUpgradeMaterial=		ulong.Parse(lineValue[13]);
		}
		kInfo_room = pInfo;
	}
	private void LoadDataTable_scout()
	{
		string txtFile = "tb_scout_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_scout[] pInfo = new TableInfo_scout[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_scout();
			
			// Eleven cells per line: five float columns followed by five int costs.
			pInfo[i].iID=					int.Parse(lineValue[0]);
			pInfo[i].fGrade1Per=			float.Parse(lineValue[1]);
			pInfo[i].fGrade2Per=			float.Parse(lineValue[2]);
			pInfo[i].fGrade3Per=			float.Parse(lineValue[3]);
			pInfo[i].fGrade4Per=			float.Parse(lineValue[4]);
			pInfo[i].fGrade5Per=			float.Parse(lineValue[5]);									
			pInfo[i].iGrade1Cost=			int.Parse(lineValue[6]);
			pInfo[i].iGrade2Cost=			int.Parse(lineValue[7]);
			pInfo[i].iGrade3Cost=			int.Parse(lineValue[8]);
			pInfo[i].iGrade4Cost=			int.Parse(lineValue[9]);
			pInfo[i].iGrade5Cost=			int.Parse(lineValue[10]);
		}
		kInfo_scout = pInfo;
	}
	private void LoadDataTable_system()
	{
		string txtFile = "tb_system_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_system[] pInfo = new TableInfo_system[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_system();
			
			// This table has no ID column; column 0 is already a value. Each line needs 34 cells,
			// and GetTableInfo_system serves only the first parsed row.
			pInfo[i].iHealthSpendPerHour=	int.Parse(lineValue[0]);
			pInfo[i].fTouchAccident=		float.Parse(lineValue[1]);
			pInfo[i].iScoutCoolTime=		int.Parse(lineValue[2]);
			pInfo[i].iAddSlotCnt=			int.Parse(lineValue[3]);
			pInfo[i].iAddCostGem=			int.Parse(lineValue[4]);
			pInfo[i].iHealthRecoveryPerHour=int.Parse(lineValue[5]);
			pInfo[i].iPlayCoolTimeMin=		int.Parse(lineValue[6]);
			pInfo[i].fContinueTouchPer=		float.Parse(lineValue[7]);
			pInfo[i].iTouchTime=			int.Parse(lineValue[8]);
			pInfo[i].fTouchGetBonus=		float.Parse(lineValue[9]);
			pInfo[i].fTouchFailCoolTimeSec=	float.Parse(lineValue[10]);
			pInfo[i].fFailResult=			float.Parse(lineValue[11]);
			pInfo[i].fAccidentCoolTimeMin=	float.Parse(lineValue[12]);								
			pInfo[i].fTouchBonusExpPer=		float.Parse(lineValue[13]);								
			pInfo[i].fTouchBonusHealth=		float.Parse(lineValue[14]);								
			pInfo[i].fCoupleProductionBonus=float.Parse(lineValue[15]);								
			pInfo[i].fCoupleBonusExp=		float.Parse(lineValue[16]);								
			pInfo[i].fConsumeHealthReduction=float.Parse(lineValue[17]);								
			pInfo[i].fConsumeFoodReduction=	float.Parse(lineValue[18]);								
			pInfo[i].iInitFood=				int.Parse(lineValue[19]);
			pInfo[i].iInitCoin=				int.Parse(lineValue[20]);
			pInfo[i].iInitGem=				int.Parse(lineValue[21]);
			pInfo[i].iInitCatCount=			int.Parse(lineValue[22]);
			pInfo[i].iInitMaterial_01=		int.Parse(lineValue[23]);
			pInfo[i].iInitMaterial_02=		int.Parse(lineValue[24]);
			pInfo[i].iInitMaterial_03=		int.Parse(lineValue[25]);
			pInfo[i].iInitMaxCatCount=		int.Parse(lineValue[26]);
			pInfo[i].iDailyEventCnt=		int.Parse(lineValue[27]);
			pInfo[i].iEventRefreshGem=		int.Parse(lineValue[28]);
			pInfo[i].iContestTime=			int.Parse(lineValue[29]);
			pInfo[i].fMinChangeTime=		float.Parse(lineValue[30]);								
			pInfo[i].fMaxChangeTime=		float.Parse(lineValue[31]);								
			pInfo[i].fFeverPer=		float.Parse(lineValue[32]);								
			pInfo[i].fFeverTime=				float.Parse(lineValue[33]);
		}
		kInfo_system = pInfo;		
	}
	private void LoadDataTable_tutorial()
	{
		string txtFile = "tb_tutorial_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_tutorial[] pInfo = new TableInfo_tutorial[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_tutorial();
			
			// Eight cells per line.
			pInfo[i].iID=					int.Parse(lineValue[0]);
			pInfo[i].iScene=				int.Parse(lineValue[1]);
			pInfo[i].iStep=					int.Parse(lineValue[2]);
			pInfo[i].iNextStep=				int.Parse(lineValue[3]);
			pInfo[i].sTutorialFileKor=		lineValue[4];		
			pInfo[i].sTutorialFileEng=		lineValue[5];		
			pInfo[i].sTutorialFileJpn=		lineValue[6];		
			// Drops the last character of column 7 for the same CRLF reason as the guide loader.
			// The cell must be non-empty.
			pInfo[i].sPrefab=				lineValue[7].Substring(0, lineValue[7].Length - 1);					
		}
		kInfo_tutorial = pInfo;
	}
	private void LoadDataTable_stage()
	{
		string txtFile = "tb_stage_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_stage[] pInfo = new TableInfo_stage[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_stage();
			
			// Seven cells per line, keyed by iIndex from column 0.
			pInfo[i].iIndex=				int.Parse(lineValue[0]);
			pInfo[i].sStartCutScene=		lineValue[1];					
			pInfo[i].iOpenNextStageID=		int.Parse(lineValue[2]);	
			pInfo[i].iClearCnt=				int.Parse(lineValue[3]);	
			pInfo[i].sEndCutScene=			lineValue[4];					
			pInfo[i].iClearRewardPoint=		int.Parse(lineValue[5]);								
			// Column 6 loses its final character, so it must hold at least one character.
			pInfo[i].sStageBg=		lineValue[6].Substring(0, lineValue[6].Length - 1);							

		}
		kInfo_stage = pInfo;
	}
	private void LoadDataTable_text()
	{
		string txtFile = "tb_text_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_Text[] pInfo = new TableInfo_Text[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
				
				// Turns \m into a newline. The text table uses \m where the contest and contents
				// loaders use \n.
				if(lineValue[j].Contains("\\m"))
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\m","\n");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_Text();
			
			// Four cells per line: the ID and three localized strings.
			pInfo[i].iID=				int.Parse(lineValue[0]);
			pInfo[i].Text_Kor=			lineValue[1];
			pInfo[i].Text_Eng=			lineValue[2];
			pInfo[i].Text_Jap=			lineValue[3];
		}
		kInfo_text = pInfo;
	}
	private void LoadDataTable_pattern()
	{
		string txtFile = "tb_pattern_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_pattern[] pInfo = new TableInfo_pattern[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_pattern();
			
			// Six numeric cells per line, keyed by iID.
			pInfo[i].iID=				int.Parse(lineValue[0]);
			pInfo[i].iLevel=			int.Parse(lineValue[1]);		
			pInfo[i].iPlayInstrument=	int.Parse(lineValue[2]);		
			pInfo[i].iKeyNoteCnt=		int.Parse(lineValue[3]);		
			pInfo[i].iKey=		int.Parse(lineValue[4]);		
			pInfo[i].iConsealCnt=	int.Parse(lineValue[5]);		
		}
		kInfo_pattern = pInfo;
	}
	private void LoadDataTable_skill()
	{
		string txtFile = "tb_skill_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_skill[] pInfo = new TableInfo_skill[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_skill();
			
			// Ten cells per line. Columns 1 to 6 are localized name and description strings.
			pInfo[i].iID=				int.Parse(lineValue[0]);
			pInfo[i].sSkillNameKor=		(lineValue[1]);			
			pInfo[i].sSkillNameEng=		(lineValue[2]);			
			pInfo[i].sSkillNameJpn=		(lineValue[3]);			
			pInfo[i].sSkillDescKor=		(lineValue[4]);			
			pInfo[i].sSkillDescEng=		(lineValue[5]);			
			pInfo[i].sSkillDescJpn=		(lineValue[6]);			
			pInfo[i].iApplytype=		int.Parse(lineValue[7]);		
			pInfo[i].iEffectApply=		int.Parse(lineValue[8]);		
			pInfo[i].fBonusValue=		float.Parse(lineValue[9]);	
		}
		kInfo_skill = pInfo;
	}
	private void LoadDataTable_sound()
	{
		string txtFile = "tb_sound_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_sound[] pInfo = new TableInfo_sound[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_sound();
			
			// Three cells per line. sSoundFileName is stored raw.
			pInfo[i].iID=				int.Parse(lineValue[0]);	
			pInfo[i].iLoop=				int.Parse(lineValue[1]);	
			pInfo[i].sSoundFileName=	(lineValue[2]);					
		}
		kInfo_sound = pInfo;
	}
	private void LoadDataTable_resource()
	{
		string txtFile = "tb_resource_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_resource[] pInfo = new TableInfo_resource[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_resource();
			
			// Three cells per line: an ID, a type and a file name.
			pInfo[i].iID=		int.Parse(lineValue[0]);
			pInfo[i].iType		= int.Parse(lineValue[1]);
			pInfo[i].sFileName	= (lineValue[2]);
			
		}
		kInfo_resource = pInfo;
	}
	private void LoadDataTable_manage()
	{
		string txtFile = "tb_manage_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_manage[] pInfo = new TableInfo_manage[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_manage();
			
			// This table has no ID column, and each line needs six cells. GetTableInfo_manage
			// returns the first parsed row.
			pInfo[i].fEnemyStatus01=				float.Parse(lineValue[0]);
			pInfo[i].fEnemyStatus02=				float.Parse(lineValue[1]);
			pInfo[i].fAtkBonusRate=					float.Parse(lineValue[2]);
			pInfo[i].iAddAttack=					int.Parse(lineValue[3]);
			pInfo[i].iAddHealth=					int.Parse(lineValue[4]);
			pInfo[i].iMaxLv=				int.Parse(lineValue[5]);
		}
		kInfo_manage = pInfo;
	}
	private void LoadDataTable_enemy()
	{
		string txtFile = "tb_enemy_csv";
		
		TextAsset txtAsset = LoadTextAsset(txtFile);
		string[] valueLines = txtAsset.text.Split("\n"[0]);
		string[] lineValue; 
		string sTemp = string.Empty;
		
		TableInfo_enemy[] pInfo = new TableInfo_enemy[valueLines.Length];
		for(int i = 0; i < valueLines.Length; i ++)
		{
			if(valueLines [i] == null)
				continue;

			lineValue = valueLines[i].Split(","[0]);
			if(lineValue[0] == string.Empty) 
				continue;
			
			for(int j = 0; j < lineValue.Length; j ++)
			{
				if(lineValue[j].Contains("\\c")) 
				{
					sTemp = lineValue[j];
					sTemp = sTemp.Replace("\\c",",");
					lineValue[j] = sTemp;
				}
			}
			
			pInfo[i] = new TableInfo_enemy();
			
			// Each line needs 22 cells: index, resource, attack and health, then three groups of
			// six floats from columns 4, 10 and 16.
			pInfo[i].iIndex=					int.Parse(lineValue[0]);
			pInfo[i].iResourceID=				int.Parse(lineValue[1]);
			pInfo[i].iBaseAttack=				int.Parse(lineValue[2]);		
			pInfo[i].iHealth=					int.Parse(lineValue[3]);		
			pInfo[i].fAttackPer_01=				float.Parse(lineValue[4]);				
			pInfo[i].fIdlePer_01=				float.Parse(lineValue[5]);			
			pInfo[i].fDefensePer_01=			float.Parse(lineValue[6]);			
			pInfo[i].fAttackDelayTime_01=		float.Parse(lineValue[7]);			
			pInfo[i].fIdleDelayTime_01=			float.Parse(lineValue[8]);			
			pInfo[i].fDefenseDelayTime_01=		float.Parse(lineValue[9]);		
			
			pInfo[i].fAttackPer_02=				float.Parse(lineValue[10]);				
			pInfo[i].fIdlePer_02=				float.Parse(lineValue[11]);			
			pInfo[i].fDefensePer_02=			float.Parse(lineValue[12]);			
			pInfo[i].fAttackDelayTime_02=		float.Parse(lineValue[13]);			
			pInfo[i].fIdleDelayTime_02=			float.Parse(lineValue[14]);			
			pInfo[i].fDefenseDelayTime_02=		float.Parse(lineValue[15]);		
			
			pInfo[i].fAttackPer_03=				float.Parse(lineValue[16]);				
			pInfo[i].fIdlePer_03=				float.Parse(lineValue[17]);			
			pInfo[i].fDefensePer_03=			float.Parse(lineValue[18]);			
			pInfo[i].fAttackDelayTime_03=		float.Parse(lineValue[19]);			
			pInfo[i].fIdleDelayTime_03=			float.Parse(lineValue[20]);			
			pInfo[i].fDefenseDelayTime_03=		float.Parse(lineValue[21]);			
		}
		kInfo_enemy = pInfo;
	}

	/// <summary>
	/// Loads a tab-separated cut-in script from Resources/table_cut-in through LineSplit. Record 0
	/// is a header and is skipped. Row i is stored at index i-1, so the last slot of the returned
	/// array stays null. Rows whose first cell is empty also leave a null slot. A script that does
	/// not load gives null.
	/// </summary>
	public TableInfo_cutin[] LoadDataTable_CutinTable_tuto(string txtFilePath) 
	{
		// Looks in table_cutin rather than table, and returns null instead of throwing when the
		// script is missing.
		TextAsset txtAsset = Resources.Load("table_cutin/" + txtFilePath) as TextAsset;
		if(txtAsset == null)
			return null;

		// LineSplit keeps quoted newlines inside one record. Tabs inside quotes stay too, but the
		// tab split below still breaks a cell at them.
		List<string> records = LineSplit (txtAsset.text);

		string[] temp;

		TableInfo_cutin[] pInfo = new TableInfo_cutin[records.Count];

		for(int i = 0; i < records.Count; i ++)
		{
			if(records [i] == null)
				continue;

			if(i == 0)
				continue;

			// Each record after the header needs six tab-separated cells. Fewer cells throw
			// IndexOutOfRangeException, and a non-numeric first cell throws FormatException.
			temp = records[i].Split("\t"[0]);
			if(temp[0] == string.Empty) 
				continue;
			
			pInfo[i-1] = new TableInfo_cutin();

			pInfo[i-1].iID = int.Parse(temp[0]);
			pInfo[i-1].sControl = temp[1];
			pInfo[i-1].sParam1 = temp[2];
			pInfo[i-1].sText_kr = temp[3];
			pInfo[i-1].sText_us = temp[4];
			pInfo[i-1].sText_jp = temp[5];
		}
		
		return pInfo;
	}
}
