/*
 * Plays a scripted cut-in scene by stepping through the rows of a table loaded in Play, where each
 * row names a control word in sControl plus its parameters. NextProcess runs rows back to back
 * until it reaches one that must wait (typed text, a key press, a timed pause or the end) and
 * records that wait in flags. Update, through CheckProcess, polls those flags each frame and calls
 * NextProcess again once the wait is over. iPlayCount is the shared cursor into the table, and
 * bActive gates both the polling and any new Play call. Finishing through an "end" row or the skip
 * button hides the object and passes 0 to the caller's callback, while the other rows swap
 * textures, shift focus between three character slots, play sounds and effects, or start short
 * shake and flick coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutInPlay : MonoBehaviour
{
	/// <summary>
	/// Signature of the completion callback; every call in this class passes 0.
	/// </summary>
	public delegate void CallbackFunction(int _result);

	/// <summary>
	/// Table path to load; Play overwrites it with its argument before loading.
	/// </summary>
	public string sFilePath = "cutin/table/cutin_intro";

	/// <summary>
	/// Rows of the scene in play order, replaced on each successful Play.
	/// </summary>
	private TableInfo_cutin[] kCutinTable;

	/// <summary>
	/// Called with 0 when the scene ends or is skipped; cameras are reset only when this is set.
	/// </summary>
	public CutInPlay.CallbackFunction kCallbackFunction;

	private UISprite bg_text_l;

	private UISprite bg_text_r;

	private UILabel cutin_text;

	private GameObject btn_skip;

	/// <summary>
	/// Last speaker name picked by a name row; it carries over to later rows when the language
	/// setting matches none of the four columns.
	/// </summary>
	private string sName = "[nick]";

	/// <summary>
	/// Full line currently being typed out; the "[nick]" token is stripped before typing starts.
	/// </summary>
	private string sText = "[nick]";

	/// <summary>
	/// Moved by the shake_a, shake_lr and shake_ud coroutines and put back at the origin when the
	/// scene finishes.
	/// </summary>
	public GameObject ui_camera_root;

	private GameObject fx_camera;

	private UITexture kImageB;

	private UITexture kImageL;

	private UITexture kImageR;

	private UITexture kImageC;

	private UISprite bg_name_02;

	private UILabel text_name_02;

	private EffectControl kEC_l;

	private EffectControl kEC_r;

	private EffectControl kEC_c;

	/// <summary>
	/// Index of the next table row NextProcess will read; Play resets it to 0.
	/// </summary>
	private int iPlayCount;

	/// <summary>
	/// When set, CheckProcess resumes the script once realtimeSinceStartup passes fWaitTime, so
	/// Time.timeScale does not stretch the pause.
	/// </summary>
	private bool bWaitTime;

	private float fWaitTime;

	/// <summary>
	/// When set, any key press resumes the script and hides the text label.
	/// </summary>
	private bool bWaitInput;

	/// <summary>
	/// Typing state: fTextTime is when the last character was revealed and iTextCount is how many
	/// characters show next.
	/// </summary>
	private bool bTexting;

	private float fTextTime;

	private int iTextCount;

	/// <summary>
	/// Mirrors the GameObject's active state; CheckProcess does nothing and Play is refused while
	/// it disagrees with what is needed.
	/// </summary>
	private bool bActive;

	private bool IsTutorial;

	/// <summary>
	/// One cached 0.04 second wait shared by every shake coroutine, so each step of a shake lasts
	/// about that long.
	/// </summary>
	private WaitForSeconds kWait_shake = new WaitForSeconds(0.04f);

	private void Awake()
	{
		// Child lookups by name; each child must exist, or the chained GetComponent call fails.
		this.bg_text_l = base.gameObject.transform.FindChild("bg_text").GetComponent<UISprite>();
		this.cutin_text = base.gameObject.transform.FindChild("text").GetComponent<UILabel>();
		this.btn_skip = base.gameObject.transform.FindChild("btn_skip").gameObject;
		this.kImageB = base.gameObject.transform.FindChild("bg").GetComponent<UITexture>();
		UIEventListener kListener_remove = UIEventListener.Get(this.btn_skip.gameObject);
		// Removing the handler before adding it keeps exactly one Invoke_skip registered from this
		// instance, even if the listener already had one.
		kListener_remove.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(kListener_remove.onClick, new UIEventListener.VoidDelegate(this.Invoke_skip));
		UIEventListener kListener_add = UIEventListener.Get(this.btn_skip.gameObject);
		kListener_add.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(kListener_add.onClick, new UIEventListener.VoidDelegate(this.Invoke_skip));
		this.text_name_02 = base.gameObject.transform.FindChild("text_name").GetComponent<UILabel>();
		this.kImageL = base.gameObject.transform.FindChild("img_character1").GetComponent<UITexture>();
		this.kImageC = base.gameObject.transform.FindChild("img_character2").GetComponent<UITexture>();
		this.kImageR = base.gameObject.transform.FindChild("img_character3").GetComponent<UITexture>();
		this.kEC_l = this.kImageL.GetComponent<EffectControl>();
		this.kEC_c = this.kImageC.GetComponent<EffectControl>();
		this.kEC_r = this.kImageR.GetComponent<EffectControl>();
		// IsTutorial is set only when the loaded scene index equals this value.
		if (Application.loadedLevel == 12)
		{
			this.IsTutorial = true;
		}
	}

	/// <summary>
	/// Hide and Show keep bActive in step with the object's active state, because CheckProcess and
	/// Play read the flag.
	/// </summary>
	private void Hide()
	{
		base.gameObject.SetActive(false);
		this.bActive = false;
	}

	private void Show()
	{
		base.gameObject.SetActive(true);
		this.bActive = true;
	}

	/// <summary>
	/// Ends the scene at once: hides first, then calls the callback and returns the cameras to the
	/// origin, in the same way as the "end" row.
	/// </summary>
	private void Invoke_skip(GameObject go)
	{
		this.Hide();
		if (this.kCallbackFunction != null)
		{
			this.kCallbackFunction(0);
			if (this.ui_camera_root != null)
			{
				this.ui_camera_root.transform.position = Vector3.zero;
			}
			if (this.fx_camera != null)
			{
				this.fx_camera.transform.position = Vector3.zero;
			}
		}
	}

	private void Update()
	{
		this.CheckProcess();
	}

	/// <summary>
	/// The three wait kinds are checked in a fixed order each frame, and each one that finishes
	/// calls NextProcess, which may set up the next wait right away.
	/// </summary>
	private void CheckProcess()
	{
		if (!this.bActive)
		{
			return;
		}
		if (this.bWaitTime && Time.realtimeSinceStartup > this.fWaitTime)
		{
			this.bWaitTime = false;
			this.NextProcess();
		}
		// Input.anyKeyDown is true only on the frame a key or button goes down, so holding a key
		// resumes the script once.
		if (this.bWaitInput && Input.anyKeyDown)
		{
			this.bWaitInput = false;
			this.cutin_text.gameObject.SetActive(false);
			this.NextProcess();
		}
		// Reveals one more character about every 0.01 seconds of real time, limited in practice to
		// at most one per frame.
		if (this.bTexting && Time.realtimeSinceStartup > this.fTextTime + 0.01f)
		{
			this.cutin_text.gameObject.SetActive(true);
			this.fTextTime = Time.realtimeSinceStartup;
			// Keeps only the first iTextCount characters; for "Hi" the label shows "", then "H",
			// then "Hi".
			this.cutin_text.text = this.sText.Remove(this.iTextCount, this.sText.Length - this.iTextCount);
			this.iTextCount++;
			// Once the count passes the length (3 for "Hi"), typing stops and the script continues
			// with no further wait, so a following wait row is what holds the finished line on
			// screen.
			if (this.iTextCount > this.sText.Length)
			{
				this.bTexting = false;
				this.NextProcess();
			}
		}
	}

	private void NextProcess()
	{
		// Runs non-blocking rows one after another in a single call; only text, wait, waitinput,
		// waittime and end return, leaving the cursor on the row after them for the next call.
		while (this.iPlayCount < 1000)
		{
			TableInfo_cutin tableInfo_cutin = this.kCutinTable[this.iPlayCount];
			this.iPlayCount++;
			// A control word that matches no case is ignored and the loop moves on to the next
			// row.
			switch (tableInfo_cutin.sControl)
			{
			case "bg":
			{
				this.kImageB.mainTexture = CGameManager.Instance.GetRes_map_img_cutin_cilent(tableInfo_cutin.sParam1);
				break;
			}
			case "textbg":
			{
				this.bg_text_l.mainTexture = CGameManager.Instance.GetRes_map_img_cutin_cilent(tableInfo_cutin.sParam1);
				break;
			}
			case "fadein":
				this.FadeIn();
				break;
			case "fadein_l":
			{
				// The parameter is split on '|' and only its first part is used, as a whole-number
				// fade duration.
				string[] array = tableInfo_cutin.sParam1.Split(new char[]
				{
					"|"[0]
				});
				long time = long.Parse(array[0]);
				this.FadeIn_long(time);
				break;
			}
			case "fadeout":
				this.FadeOut();
				break;
			case "fadeout_l":
			{
				string[] array = tableInfo_cutin.sParam1.Split(new char[]
				{
					"|"[0]
				});
				long time = long.Parse(array[0]);
				this.FadeOut_long(time);
				break;
			}
			case "fx":
			{
				string[] array = tableInfo_cutin.sParam1.Split(new char[]
				{
					"|"[0]
				});
				int id = int.Parse(array[0]);
				float x = float.Parse(array[1]);
				float y = float.Parse(array[2]);
				float size = float.Parse(array[3]);
				// The parameter reads "id|x|y|size"; for "3|0.5|-0.2|1" the effect id 3 plays at
				// this object's position plus (0.5, -0.2, -0.4) with size 1.
				Vector3 pos = base.transform.position + new Vector3(x, y, -0.4f);
				CFxManager.Instance.PlayFx_invade(id, pos, size);
				break;
			}
			case "fx_off":
				CFxManager.Instance.RemoveAllClone();
				break;
			case "sound":
			{
				string[] array = tableInfo_cutin.sParam1.Split(new char[]
				{
					"|"[0]
				});
				int id = int.Parse(array[0]);
				CSndManager.instance.PlaySound(id);
				break;
			}
			case "soundbgm":
			{
				string[] array = tableInfo_cutin.sParam1.Split(new char[]
				{
					"|"[0]
				});
				int id = int.Parse(array[0]);
				CSndManager.instance.PlayBGM(id);
				break;
			}
			case "bgm_off":
				CSndManager.instance.StopBGM();
				break;
			case "image_b":
			{
				this.kImageB.mainTexture = CGameManager.Instance.GetRes_map_img_cutin_cilent(tableInfo_cutin.sParam1);
				break;
			}
			case "image_l":
			{
				Texture2D mainTexture;
				// The prefix "card_img/" is 9 characters long, so "card_img/abc" loads "abc"
				// through the card image lookup, while any other path goes to Resources.Load.
				if (tableInfo_cutin.sParam1.StartsWith("card_img/"))
				{
					string file = tableInfo_cutin.sParam1.Substring(9);
					mainTexture = CGameManager.Instance.GetRes_card_img_cilent(file);
				}
				else
				{
					mainTexture = (Texture2D)Resources.Load(tableInfo_cutin.sParam1);
				}
				this.kImageL.mainTexture = mainTexture;
				break;
			}
			case "image_r":
			{
				Texture2D mainTexture;
				if (tableInfo_cutin.sParam1.StartsWith("card_img/"))
				{
					string file = tableInfo_cutin.sParam1.Substring(9);
					mainTexture = CGameManager.Instance.GetRes_card_img_cilent(file);
				}
				else
				{
					mainTexture = (Texture2D)Resources.Load(tableInfo_cutin.sParam1);
				}
				this.kImageR.mainTexture = mainTexture;
				break;
			}
			case "image_c":
			{
				Texture2D mainTexture;
				if (tableInfo_cutin.sParam1.StartsWith("card_img/"))
				{
					string file = tableInfo_cutin.sParam1.Substring(9);
					mainTexture = CGameManager.Instance.GetRes_card_img_cilent(file);
				}
				else
				{
					mainTexture = (Texture2D)Resources.Load(tableInfo_cutin.sParam1);
				}
				this.kImageC.mainTexture = mainTexture;
				break;
			}
			// Resets all three slots to the same scale argument and full white colour.
			case "focus_no":
				this.kEC_l.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_l.SetColor(Color.white);
				this.kEC_r.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_r.SetColor(Color.white);
				this.kEC_c.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_c.SetColor(Color.white);
				break;
			case "focus_l":
			{
				// The focused slot gets a scale argument of 0.9 and stays white, while the other
				// two get 0.8 and are dimmed to 0.2 grey.
				Color gray = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.kEC_l.Scale(0.2f, 0.8f, 0.9f, EffectControl_End.Do_Nothing);
				this.kEC_l.SetColor(Color.white);
				this.kEC_r.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_r.SetColor(gray);
				this.kEC_c.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_c.SetColor(gray);
				break;
			}
			case "focus_r":
			{
				Color gray = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.kEC_l.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_l.SetColor(gray);
				this.kEC_r.Scale(0.2f, 0.8f, 0.9f, EffectControl_End.Do_Nothing);
				this.kEC_r.SetColor(Color.white);
				this.kEC_c.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_c.SetColor(gray);
				break;
			}
			case "focus_c":
			{
				Color gray = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.kEC_l.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_l.SetColor(gray);
				this.kEC_r.Scale(0.2f, 0.8f, 0.8f, EffectControl_End.Do_Nothing);
				this.kEC_r.SetColor(gray);
				this.kEC_c.Scale(0.2f, 0.8f, 0.9f, EffectControl_End.Do_Nothing);
				this.kEC_c.SetColor(Color.white);
				break;
			}
			case "text_on":
				this.bg_text_l.gameObject.SetActive(true);
				this.cutin_text.gameObject.SetActive(true);
				break;
			case "text_off":
				this.bg_text_l.gameObject.SetActive(false);
				this.cutin_text.gameObject.SetActive(false);
				break;
			case "name_on":
				this.text_name_02.gameObject.SetActive(true);
				break;
			case "name_off":
				this.text_name_02.gameObject.SetActive(false);
				break;
			case "name_l":
			{
				// The language setting picks one of four text columns; the ifs are independent, so
				// a value outside 1 to 4 leaves sName unchanged.
				if (CGameManager.Instance.kDef.iLanguage == 1)
				{
					this.sName = tableInfo_cutin.sText_kr;
				}
				if (CGameManager.Instance.kDef.iLanguage == 2)
				{
					this.sName = tableInfo_cutin.sText_us;
				}
				if (CGameManager.Instance.kDef.iLanguage == 3)
				{
					this.sName = tableInfo_cutin.sText_jp;
				}
				if (CGameManager.Instance.kDef.iLanguage == 4)
				{
					this.sName = tableInfo_cutin.sText_cn;
				}
				// A name of "0" or "[nick]" clears the label instead of showing it.
				if (this.sName == "0")
				{
					this.text_name_02.text = string.Empty;
				}
				else if (this.sName == "[nick]")
				{
					this.text_name_02.text = string.Empty;
				}
				else
				{
					this.text_name_02.text = this.sName;
				}
				break;
			}
			case "name_r":
			{
				if (CGameManager.Instance.kDef.iLanguage == 1)
				{
					this.sName = tableInfo_cutin.sText_kr;
				}
				if (CGameManager.Instance.kDef.iLanguage == 2)
				{
					this.sName = tableInfo_cutin.sText_us;
				}
				if (CGameManager.Instance.kDef.iLanguage == 3)
				{
					this.sName = tableInfo_cutin.sText_jp;
				}
				if (CGameManager.Instance.kDef.iLanguage == 4)
				{
					this.sName = tableInfo_cutin.sText_cn;
				}
				if (this.sName == "0")
				{
					this.text_name_02.text = string.Empty;
				}
				else if (this.sName == "[nick]")
				{
					this.text_name_02.text = string.Empty;
				}
				else
				{
					this.text_name_02.text = this.sName;
				}
				break;
			}
			case "name_c":
			{
				if (CGameManager.Instance.kDef.iLanguage == 1)
				{
					this.sName = tableInfo_cutin.sText_kr;
				}
				if (CGameManager.Instance.kDef.iLanguage == 2)
				{
					this.sName = tableInfo_cutin.sText_us;
				}
				if (CGameManager.Instance.kDef.iLanguage == 3)
				{
					this.sName = tableInfo_cutin.sText_jp;
				}
				if (CGameManager.Instance.kDef.iLanguage == 4)
				{
					this.sName = tableInfo_cutin.sText_cn;
				}
				if (this.sName == "0")
				{
					this.text_name_02.text = string.Empty;
				}
				else if (this.sName == "[nick]")
				{
					this.text_name_02.text = string.Empty;
				}
				else
				{
					this.text_name_02.text = this.sName;
				}
				break;
			}
			case "name":
			{
				if (CGameManager.Instance.kDef.iLanguage == 1)
				{
					this.sName = tableInfo_cutin.sText_kr;
				}
				if (CGameManager.Instance.kDef.iLanguage == 2)
				{
					this.sName = tableInfo_cutin.sText_us;
				}
				if (CGameManager.Instance.kDef.iLanguage == 3)
				{
					this.sName = tableInfo_cutin.sText_jp;
				}
				if (CGameManager.Instance.kDef.iLanguage == 4)
				{
					this.sName = tableInfo_cutin.sText_cn;
				}
				if (this.sName == "0")
				{
					this.text_name_02.text = string.Empty;
				}
				else if (this.sName == "[nick]")
				{
					this.text_name_02.text = string.Empty;
				}
				else
				{
					this.text_name_02.text = this.sName;
				}
				break;
			}
			case "text":
			{
				this.bTexting = true;
				if (CGameManager.Instance.kDef.iLanguage == 1)
				{
					this.sText = tableInfo_cutin.sText_kr;
				}
				if (CGameManager.Instance.kDef.iLanguage == 2)
				{
					this.sText = tableInfo_cutin.sText_us;
				}
				if (CGameManager.Instance.kDef.iLanguage == 3)
				{
					this.sText = tableInfo_cutin.sText_jp;
				}
				if (CGameManager.Instance.kDef.iLanguage == 4)
				{
					this.sText = tableInfo_cutin.sText_cn;
				}
				// Removes every "[nick]" token, then hands the line to CheckProcess for typing;
				// returning here pauses the script until typing finishes.
				this.sText = this.sText.Replace("[nick]", string.Empty);
				this.iTextCount = 0;
				this.fTextTime = Time.realtimeSinceStartup;
				return;
			}
			// "wait" and "waitinput" behave the same way: the text label stays visible until a key
			// press resumes the script.
			case "wait":
			case "waitinput":
				this.bWaitInput = true;
				this.cutin_text.gameObject.SetActive(true);
				return;
			case "waittime":
				this.bWaitTime = true;
				// The parameter is a delay in seconds added to the current real time; for "1.5"
				// the script resumes 1.5 seconds later.
				this.fWaitTime = Time.realtimeSinceStartup + float.Parse(tableInfo_cutin.sParam1);
				return;
			// Finishes the scene as Invoke_skip does and returns without moving the cursor, so
			// nothing after this row runs.
			case "end":
				this.Hide();
				if (this.kCallbackFunction != null)
				{
					this.kCallbackFunction(0);
					if (this.ui_camera_root != null)
					{
						this.ui_camera_root.transform.position = Vector3.zero;
					}
					if (this.fx_camera != null)
					{
						this.fx_camera.transform.position = Vector3.zero;
					}
				}
				return;
			case "flick_l":
				this.SetFlick_l();
				break;
			case "flick_c":
				this.SetFlick_c();
				break;
			case "flick_r":
				this.SetFlick_r();
				break;
			case "allgrey":
				this.SetAllgrey();
				break;
			case "allwhite":
				this.SetAllWhite();
				break;
			case "shake_a":
				base.StartCoroutine(this.Shake_a());
				break;
			case "shake_l":
				base.StartCoroutine(this.Shake_l());
				break;
			case "shake_r":
				base.StartCoroutine(this.Shake_r());
				break;
			case "shake_c":
				base.StartCoroutine(this.Shake_c());
				break;
			case "shake_lr":
				base.StartCoroutine(this.Shake_lr());
				break;
			case "shake_ud":
				base.StartCoroutine(this.Shake_ud());
				break;
			case "mono":
				// Sets the background image tint to opaque black.
				this.kImageB.color = new Color(0f, 0f, 0f, 1f);
				break;
			case "flash":
				// Both effects play at the world origin with size 1, regardless of where this
				// object sits.
				CFxManager.Instance.PlayFx("fx/fx_cutin_flash", new Vector3(0f, 0f, 0f), 1f);
				break;
			case "light":
				CFxManager.Instance.PlayFx("fx/fx_cutin_light", new Vector3(0f, 0f, 0f), 1f);
				break;
			}
		}
	}

	/// <summary>
	/// Places the name label just above and in front of the chosen slot's image: 0.1 higher and 0.4
	/// nearer on z.
	/// </summary>
	private void SetNamePos(string _lct)
	{
		if (_lct == "l")
		{
			this.text_name_02.transform.position = this.kImageL.transform.position + new Vector3(0f, 0.1f, -0.4f);
		}
		if (_lct == "r")
		{
			this.text_name_02.transform.position = this.kImageR.transform.position + new Vector3(0f, 0.1f, -0.4f);
		}
		if (_lct == "c")
		{
			this.text_name_02.transform.position = this.kImageC.transform.position + new Vector3(0f, 0.1f, -0.4f);
		}
	}

	/// <summary>
	/// Starts a scene from its table path; a call made while a scene is already active is ignored,
	/// so the running scene keeps its table and callback.
	/// </summary>
	public void Play(string _filepath, CutInPlay.CallbackFunction _func)
	{
		if (this.bActive)
		{
			return;
		}
		this.sFilePath = _filepath;
		this.kCallbackFunction = _func;
		// A path of "0" means there is no scene, so the callback runs at once through the skip
		// path.
		if (_filepath == "0")
		{
			this.Invoke_skip(this.btn_skip.gameObject);
			return;
		}
		MonoBehaviour.print("cutin : " + _filepath);
		this.kCutinTable = CGameManager.Instance.kTable.LoadDataTable_CutinTable_tuto(this.sFilePath);
		// A missing table is logged and finishes through the skip path, as a path of "0" does.
		if (this.kCutinTable == null)
		{
			MonoBehaviour.print("ERROR ERROR: ReadData_CutinTable " + this.sFilePath);
			this.Invoke_skip(this.btn_skip.gameObject);
			return;
		}
		// Clears every wait flag and text left over from an earlier run, because the previous
		// scene may have been skipped mid-wait.
		this.bWaitInput = false;
		this.bWaitTime = false;
		this.bTexting = false;
		this.kImageB.mainTexture = null;
		this.cutin_text.text = string.Empty;
		this.text_name_02.text = string.Empty;
		this.cutin_text.gameObject.SetActive(false);
		// Show must come before NextProcess, since an early "end" row hides the object and would
		// otherwise be undone by a later Show.
		this.Show();
		this.iPlayCount = 0;
		this.NextProcess();
	}

	/// <summary>
	/// Loads a background texture straight from Resources by path.
	/// </summary>
	private void SetImage(string _image)
	{
		this.kImageB.mainTexture = (Texture2D)Resources.Load(_image);
	}

	private void SetImageColor(Color _color)
	{
		this.kImageB.color = _color;
	}

	private void SetImageAlpa(float _value)
	{
		this.kImageB.alpha = _value;
	}

	/// <summary>
	/// The fade runs on the EffectControl attached to this root object, from clear to white over 1
	/// second.
	/// </summary>
	private void FadeIn()
	{
		EffectControl kEC = base.gameObject.GetComponent<EffectControl>();
		kEC.Fade(1f, Color.clear, Color.white, EffectControl_End.Do_Nothing, 2);
	}

	/// <summary>
	/// Same fade as FadeIn but with a duration taken from the table row.
	/// </summary>
	private void FadeIn_long(long _time)
	{
		EffectControl kEC = base.gameObject.GetComponent<EffectControl>();
		kEC.Fade(_time, Color.clear, Color.white, EffectControl_End.Do_Nothing, 2);
	}

	private void FadeOut()
	{
		EffectControl kEC = base.gameObject.GetComponent<EffectControl>();
		kEC.Fade(1f, Color.white, Color.clear, EffectControl_End.Do_Nothing, 2);
	}

	private void FadeOut_long(long _time)
	{
		EffectControl kEC = base.gameObject.GetComponent<EffectControl>();
		kEC.Fade(_time, Color.white, Color.clear, EffectControl_End.Do_Nothing, 2);
	}

	/// <summary>
	/// Tints the whole cut-in from white to 0.7 grey over 1 second, while SetAllWhite sets white
	/// immediately.
	/// </summary>
	private void SetAllgrey()
	{
		EffectControl kEC = base.gameObject.GetComponent<EffectControl>();
		Color gray = new Color(0.7f, 0.7f, 0.7f, 1f);
		kEC.Fade(1f, Color.white, gray, EffectControl_End.Do_Nothing, 2);
	}

	private void SetAllWhite()
	{
		EffectControl component = base.gameObject.GetComponent<EffectControl>();
		component.SetColor(Color.white);
	}

	/// <summary>
	/// Starts a white-and-black flick on the left slot and schedules Flickoff_l, which ends it
	/// after 0.35 seconds.
	/// </summary>
	private void SetFlick_l()
	{
		this.kEC_l.Flick(0.3f, 999f, Color.white, Color.black);
		base.StartCoroutine("Flickoff_l");
	}

	private void SetFlick_c()
	{
		this.kEC_c.Flick(0.3f, 999f, Color.white, Color.black);
		base.StartCoroutine("Flickoff_c");
	}

	private void SetFlick_r()
	{
		// The right slot passes the two colours in the reverse order of the left and centre slots.
		this.kEC_r.Flick(0.3f, 999f, Color.black, Color.white);
		base.StartCoroutine("Flickoff_r");
	}

	/// <summary>
	/// Ends the left flick after 0.35 seconds and leaves the image white; the centre and right
	/// versions do the same for their slots.
	/// </summary>
	private IEnumerator Flickoff_l()
	{
		yield return new WaitForSeconds(0.35f);
		this.kEC_l.FlickOff(Color.white);
		yield break;
	}

	private IEnumerator Flickoff_c()
	{
		yield return new WaitForSeconds(0.35f);
		this.kEC_c.FlickOff(Color.white);
		yield break;
	}

	private IEnumerator Flickoff_r()
	{
		yield return new WaitForSeconds(0.35f);
		this.kEC_r.FlickOff(Color.white);
		yield break;
	}

	/// <summary>
	/// Moves the image right and left by 0.1 three times, with six moves whose net is zero, so the
	/// slot ends where it started after about 0.2 seconds.
	/// </summary>
	private IEnumerator Shake_l()
	{
		this.kImageL.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageL.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageL.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageL.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageL.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageL.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield break;
	}

	private IEnumerator Shake_r()
	{
		this.kImageR.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageR.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageR.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageR.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageR.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageR.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield break;
	}

	private IEnumerator Shake_c()
	{
		this.kImageC.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageC.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageC.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageC.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageC.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.kImageC.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield break;
	}

	/// <summary>
	/// Jitters the UI camera root diagonally over nine 0.04 second waits; the moves sum to (-0.2,
	/// 0.1), so the final line sets localPosition back to zero instead of relying on the sum.
	/// </summary>
	private IEnumerator Shake_a()
	{
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0.1f, -0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0.1f, -0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0.1f, -0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.localPosition = new Vector3(0f, 0f, 0f);
		yield break;
	}

	/// <summary>
	/// Horizontal-only version of the camera shake; its moves net to -0.2 on x, which the closing
	/// localPosition reset cancels.
	/// </summary>
	private IEnumerator Shake_lr()
	{
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(-0.1f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.localPosition = new Vector3(0f, 0f, 0f);
		yield break;
	}

	/// <summary>
	/// Vertical-only version of the camera shake; like the others, it ends by setting localPosition
	/// to zero.
	/// </summary>
	private IEnumerator Shake_ud()
	{
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0f, -0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0f, 0.1f, 0f);
		yield return this.kWait_shake;
		// Adding a zero vector leaves the camera where it is for this step, so it holds still for
		// one 0.04 second wait.
		this.ui_camera_root.transform.position += new Vector3(0f, 0f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0f, -0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0f, 0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0f, -0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0f, 0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.position += new Vector3(0f, 0.1f, 0f);
		yield return this.kWait_shake;
		this.ui_camera_root.transform.localPosition = new Vector3(0f, 0f, 0f);
		yield break;
	}
}
