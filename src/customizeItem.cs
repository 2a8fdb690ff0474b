/*
 * Shows a customization item's face sprite and, when the item still needs unlocking, its price
 * with a currency icon, colored white if affordable and red if not.
 */
using UnityEngine;

public class customizeItem : MonoBehaviour
{
	public int				ItemData;
	
	private UISprite		img_face;
	private UILabel			text_count;

	private GameObject		kCost;

	/// <summary>
	/// Must run before SetCost, because it caches the cost object and label that SetCost uses.
	/// </summary>
	public void SetImgFace(string _name)
	{
		img_face = transform.FindChild("img_face").GetComponent<UISprite>();
		kCost = transform.FindChild("cost").gameObject;
		text_count = kCost.transform.FindChild("text_count").GetComponent<UILabel>();
		img_face.spriteName = _name;
	}

	public bool SetCost()
	{
		bool bNeed = CGameManager.Instance.kDef.bNeedUnlockCustomItem(ItemData);

		if(bNeed)
		{
			kCost.SetActive(true);

			TableInfo_customize kInfo = CGameManager.Instance.kTable.GetTableInfo_customize_ToModelID(ItemData);
			
			text_count.text = CGameManager.Instance.ConvertToString(kInfo.iPriceGem);
			// A zero price replaces the number with text 400063.
			if(kInfo.iPriceGem == 0)
				text_count.text = CGameManager.Instance.GetText(400063);

			// Price types other than 1 and 2 keep the icon and label color unchanged.
			if(kInfo.iPriceType == 1)
			{
				kCost.transform.FindChild("img_medal").GetComponent<UISprite>().spriteName = "img_icon_cash";
				if(CGameManager.Instance.kDef.IsCash(kInfo.iPriceGem))
					text_count.color = Color.white;
				else
					text_count.color = Color.red;
			}
			else if(kInfo.iPriceType == 2)
			{
				kCost.transform.FindChild("img_medal").GetComponent<UISprite>().spriteName = "img_icon_medal";
				if(CGameManager.Instance.kDef.IsHonor((ulong)kInfo.iPriceGem))
					text_count.color = Color.white;
				else
					text_count.color = Color.red;
			}
		}
		else
		{
			kCost.SetActive(false);
		}


		// False means the item needs no unlock and its cost is hidden.
		return bNeed;
	}
}
