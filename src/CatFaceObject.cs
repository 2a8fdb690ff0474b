/*
 * Fills a cat portrait widget from a CatSlot and the game's lookup tables. Awake caches the child
 * widgets by fixed hierarchy paths, so the prefab needs every named child. SetCatFace then sets
 * the face texture, the head accessory with an optional tint, the level text, the hero badge, the
 * grade, the attribute color and the view-dependent grade label. NewCatAni plays the new-cat
 * animation and its effect.
 */
using UnityEngine;

public class CatFaceObject : MonoBehaviour
{
	private UITexture img_face;
	private UILabel text_lv;
	private GameObject text_lv_title;
	private UISprite img_head;
	private UISprite img_head_color;
	private UILabel text_grade;
	private UILabel text_legend_per;
	private UISprite img_attr;
	
	private GameObject img_legend;
	private Animation kAniFace;

	void Awake()
	{
		Transform kTrans = transform;
		// Each lookup chains FindChild and GetComponent, so a missing child throws here in Awake
		// rather than later in SetCatFace.
		img_face = kTrans.FindChild("bg").FindChild("img_face").GetComponent<UITexture>();
		img_head = kTrans.FindChild("bg").FindChild("img_head").GetComponent<UISprite>();
		img_head_color = kTrans.FindChild("bg").FindChild("img_head_color").GetComponent<UISprite>();

		text_lv = kTrans.FindChild("text_lv").GetComponent<UILabel>();
		text_lv_title = text_lv.transform.FindChild("text_lv_title").gameObject;
		text_grade = kTrans.FindChild("img_star").FindChild("text_star").GetComponent<UILabel>();
		img_attr = kTrans.FindChild("bg").FindChild("bg_attr").GetComponent<UISprite>();

		img_legend = kTrans.FindChild("img_legend").gameObject;
		text_legend_per = kTrans.FindChild("text_legend_per").GetComponent<UILabel>();
		
		kAniFace = GetComponent<Animation>();
	}
	
	public void SetCatFace(CatSlot kCat)
	{
        int iface_unit = 0;
		iface_unit = kCat.iModelID_01;

        // 고양이 정보
        TableInfo_cat kTableCat = CGameManager.Instance.kTable.GetTableInfo_cat(kCat.iCatID);
		// 얼굴 기본 정보
		int iface_unit_key = iface_unit % 10 * 1000  + kCat.iModelID_02 % 10 * 10 + 1;
		TableInfo_catface kTable = CGameManager.Instance.kTable.GetTableInfo_catface(iface_unit_key);
		img_face.mainTexture = (Texture2D)Resources.Load("cat_face/" + kTable.sFaceName);
		
		int ihead_unit = 0;
		// A nonzero iCustom_02 wins. Otherwise iModelID_06 is used, with 101 as the fallback when
		// it is also 0.
		if(kCat.iCustom_02 == 0)
		{
			if(kCat.iModelID_06 == 0)
			{
				ihead_unit = 101;
			}
			else
			{
				ihead_unit = kCat.iModelID_06;
			}
		}
		else
		{
			ihead_unit = kCat.iCustom_02;
		}
		
		
		// Only the last two digits of the head unit select the table row: 101 gives 100001, and
		// 1234 gives 100034.
		int ihead_key = 100000 + ihead_unit % 100;
		TableInfo_facehead kTableHead = CGameManager.Instance.kTable.GetTableInfo_facehead(ihead_key);	
		TableInfo_model kTableModelHead = CGameManager.Instance.kTable.GetTableInfo_model(ihead_unit);	
		TableInfo_model kTableModelColor = CGameManager.Instance.kTable.GetTableInfo_model(kCat.iModelID_07);	
		
		// The tint layer is hidden first. It comes back on only when the head model is tintable
		// (iColor 1) and the color model from iModelID_07 exists.
		img_head_color.gameObject.SetActive(false);
		// 착용한 액세서리
		if(kTableHead != null)
		{
			img_head.gameObject.SetActive(true);
			img_head.spriteName = kTableHead.sResoureName;
			
			if(kTableModelHead != null)
			{
				if(kTableModelHead.iColor == 1)
				{
					img_head_color.spriteName = kTableHead.sResoureName + "_color";
					if(kTableModelColor != null)
					{						
						img_head_color.gameObject.SetActive(true);
						// The color model's resource name is read as a hex color string and
						// applied at full alpha.
						img_head_color.color = CGameManager.Instance.HexToColor(kTableModelColor.sResourceName,1.0f);
					}
				}
				else
				{
					img_head_color.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			img_head.gameObject.SetActive(false);
		}
		
		
		// 등급
		if(kCat.iLevel >= 5)
		{
			text_lv.text = "Max";
			text_lv_title.SetActive(false);
		}
		else
		{
			text_lv.text = kCat.iLevel.ToString();
			text_lv_title.SetActive(true);
		}

		// 영웅 청호 붙어있는지 확인.
		if(kTableCat.iHero == 0)
		{
			img_legend.SetActive(false);
		}
		else
		{
			img_legend.SetActive(true);
		}
		
		
		// 진화단계
		text_grade.text = kCat.iGrade.ToString();
		
        // 고양이 타입
		if(kCat.iAttribute == 1)
		{
			img_attr.color = Color.blue;
		}
		else if(kCat.iAttribute == 2)
		{
			img_attr.color = Color.red;
		}
		else if(kCat.iAttribute == 3)
		{
			img_attr.color = Color.green;
		}

		// The grade label is shown only in view 5.
		if(CGameManager.Instance.GetMainCS().GetCurrentView() == 5)
			{
				text_legend_per.gameObject.SetActive(true);
				text_legend_per.text = kCat.iGrade.ToString();
			}
		else
			{
				text_legend_per.gameObject.SetActive(false);
			}
	}
	
	/// <summary>
	/// Plays the reward sound and the cat_face_new clip on this object's Animation, and enables the
	/// fx_new child. Nothing here turns fx_new off again.
	/// </summary>
	public void NewCatAni()
	{
        CGameManager.Instance.kSndManager.PlaySound(SOUND_INDEX.UI_REWARD);
		//새고양이 표시해주기
		kAniFace.Play("cat_face_new");
		transform.FindChild("fx_new").gameObject.SetActive(true);
	}
}
