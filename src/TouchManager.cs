/*
 * Turns touch input or left-mouse input into game actions by casting a ray from cameraTarget
 * through the pointer each frame. Update reads touches on Android and iPhone and reads the mouse
 * elsewhere, and both paths call DoRayCast with a Down, Move or Up phase. DoRayCast then branches
 * on the hit collider's tag and on kMain.GetCurrentView(). View 1 scrolls the lobby or drags a
 * waiting cat, while the other views handle long-touch sends, drags and drops onto floors, love
 * slots or cats. Select_Cat, the flags and DownPos/MovePos persist across phases, so one gesture
 * relies on Down arriving before Move and Up. SetMain must run before any input, because DoRayCast
 * dereferences kMain.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
	/// <summary>
    /// 컨드롤할 카메라
    /// </summary>
    public Camera cameraTarget;
	
	/// <summary>
    /// 광선 발사
    /// </summary>
    private Ray ray;
 	
	/// <summary>
    /// 터치 상태 등록
    /// </summary>
    private enum StatInput
    {
        /// <summary>
        /// Input phases, mapped from touch phases or mouse button states.
        /// </summary>
        Down = 0,
        Move,
        Up
    }
	
	/// <summary>
    /// 광선에 충돌된 OBJ
    /// </summary>
    private RaycastHit hit;
	
	/// <summary>
    /// 터치
    /// </summary>
    private Touch touch;
	
	/// <summary>
	/// 이 클래스의 인스턴스
	/// </summary>
	public static TouchManager instance;
	
	/// <summary>
	/// Scene controller set by SetMain, queried for the current view and popups, and owner of the
	/// out_cat long-touch indicator.
	/// </summary>
	_SceneMain kMain = null;
	/// <summary>
	/// Cat slot picked on Down and carried through Move to Up, where most paths clear it.
	/// </summary>
	CatSlot Select_Cat = null;
	RoomData Select_Room = null;
	
	/// <summary>
	/// 터치 실행 시간 체크
	/// </summary>
	float fDownTime = 0;
	/// <summary>
	/// fTouchTime is the seconds since Down, measured during the long-touch check; Up reads its
	/// last value. fUpTime is the Down-to-Up time, used to tell taps from drags.
	/// </summary>
	float fTouchTime = 0;
	float fUpTime = 0;
	
	/// <summary>
	/// Object hit on Down; Up compares it with the object hit on release to detect a UI tap.
	/// </summary>
	GameObject kTouchDownObj = null;
	
	bool bLongTouch = false;
	/// <summary>
	/// Set when Down hits a "Cat" outside view 1, which enables the long-touch timer in Move.
	/// </summary>
	bool bSelect_Cat_Object = false;
	
	/// <summary>
	/// In view 1 this is set by touching the lobby; in other views it is set once the drag exceeds
	/// 0.3 units, and on Up it allows a floor swipe.
	/// </summary>
	bool bScrolling = false;
	bool bCatWait = false;
	
	// 1프레임 벡터 이동값
	Vector3 MoveVec3 = Vector3.zero;

	/// <summary>
	/// World-space hit points; CalcPosValue holds DownPos minus MovePos, so a positive y means the
	/// pointer moved down in world space.
	/// </summary>
	Vector3 DownPos = Vector3.zero;
	Vector3 MovePos = Vector3.zero;
	/// <summary>
	/// Last lobby point, so that each Move scrolls only by that frame's delta.
	/// </summary>
	Vector3 CalcMovePos = Vector3.zero;
	Vector3 UpPos = Vector3.zero;
	Vector3 CalcPosValue = Vector3.zero;
	float ScrollDistance = 0;

    /// <summary>
    /// Must be called before input arrives, because every DoRayCast call reads kMain.
    /// </summary>
    public void SetMain(_SceneMain _Cs)
    {
        kMain = _Cs;		
    }
	
	/// <summary>
	/// Resets positions and the touch timer only; the selection and flags are left as they are.
	/// </summary>
	public void InitTouchManager()
	{
		DownPos = Vector3.zero;
		UpPos = Vector3.zero;
		CalcPosValue = Vector3.zero;
		fTouchTime = 0;
	}
	
	void Start()
	{
		// The static reference points at whichever instance ran Start last.
		instance = this;
	}
	
	/// <summary>
	/// 터치, 마우스 동시 입력에 대하여 작업함.
	/// </summary>
	private void InputTouch()
	{
		// Every touch is processed in turn and all of them share the same state fields, so several
		// fingers interleave into one gesture.
		for (int i = 0, j = Input.touchCount; i < j; i++)
		{
			touch = Input.GetTouch(i);

			if (touch.phase == TouchPhase.Began)
			{
				DoRayCast(touch.position, TouchManager.StatInput.Down);
			}

			// Stationary counts as Move, so the long-touch timer keeps advancing while a finger is
			// held still.
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
                DoRayCast(touch.position, TouchManager.StatInput.Move);
			}

			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				DoRayCast(touch.position, TouchManager.StatInput.Up);
			}
		}
	}
	
	/// <summary>
	/// 2D 화면의 포지션을 통한 RayCast
	/// </summary>
	private void DoRayCast(Vector3 position, StatInput statInput)
	{
		ray = cameraTarget.ScreenPointToRay(position);
		
		// Every phase, Up included, is ignored while a popup is shown.
		if(kMain.bGetPopUp())
		{
			return;
		}

		// When the ray hits nothing, no phase does anything.
		if (Physics.Raycast(ray, out hit))		
		{
			// 눌렀을때
			if (statInput == TouchManager.StatInput.Down)
            {
            	// Cleared so the first Move frame's tolerance check starts from zero displacement.
            	CalcPosValue = Vector3.zero;
				DownPos = hit.point;
				
				// 터치한 시간  저장
				fDownTime = Time.time;
				
				kTouchDownObj = hit.collider.gameObject;
				
				if(kMain.GetCurrentView() == 1)
				{
					// 캣타워라면...
					if(hit.collider.tag == "Lobby")
					{						
            			// The scroll starts at the press point, and Move tracks it from
            			// CalcMovePos.
            			bScrolling = true;
						CalcMovePos = DownPos;							
					}
					// 터치한 대기 Slot의 야옹이면...
					else if(hit.collider.tag == "CatWait")
					{
						// 터치 처리
						CGameManager.Instance.kSndManager.PlaySound(20110);
						
						// Selecting a waiting cat plays sound 20110 and passes the slot to
						// SetCatDisplay.
						Select_Cat = hit.collider.GetComponent<CCatObject>().GetCatSlot();
						bCatWait = true;
						CGameManager.Instance.SetCatDisplay(Select_Cat);
					}
				}
				else
				{
					// 터치한 대기 Slot의 야옹이면...
					if(hit.collider.tag == "CatWait")
					{
						// 터치 처리
						CGameManager.Instance.kSndManager.PlaySound(20110);
						
						bCatWait = true;
						Select_Cat = hit.collider.GetComponent<CCatObject>().GetCatSlot();
						CGameManager.Instance.SetCatDisplay(Select_Cat);
					}
					// 터치한 긴급요양소 Slot의 야옹이면...
					else if(hit.collider.tag == "Cat")
					{
						// 보드 출력
						Select_Cat = hit.collider.GetComponent<CCatObject>().GetCatSlot();
						// Shows the indicator and arms the long-touch timer for this cat.
						bSelect_Cat_Object = true;
						kMain.out_cat.SetActive(true);
						
						// 죽은 캣은... 빨리 보낸다...
						if(Select_Cat.iCatStatus == 3)
						{
							// A cat with iCatStatus 3 stays selected, but its indicator is hidden
							// at once.
							kMain.out_cat.SetActive(false);	
						}						
					}
					else if(hit.collider.tag == "Floor")
					{						
					}
					else
					{
						// Any other tag clears the selection; "Floor" leaves it as it was.
						Select_Cat = null;
					}
				}				
            }
			// 이동을 할때..
			else if(statInput == TouchManager.StatInput.Move)
            {				
				MovePos = hit.point;
				
				if(kMain.GetCurrentView() == 1)
				{
					if(Select_Cat == null)
					{
						if(bScrolling)
						{
							// Example: CalcMovePos.y 2.0 and MovePos.y 1.9 give MoveVec3.y 0.1, so
							// LobbyMoveUp(5) is called.
							MoveVec3 = CalcMovePos - MovePos;
							if(MoveVec3.y > 0)	kMain.LobbyMoveUp(MoveVec3.y * 50);
							else if(MoveVec3.y < 0)	kMain.LobbyMoveDown(-MoveVec3.y * 50);
							
							CalcMovePos = MovePos;
						}
					}
					else
					{
						// With a cat selected in view 1, the drag follows the hit point.
						CGameManager.Instance.CatDrag(hit.point);	
					}
				}
				else
				{					
					if(bCatWait)
					{
						CGameManager.Instance.CatDrag(hit.point);
					}
					else if(bSelect_Cat_Object && kMain.bZoom == false)
					{
						// 롱터치가 되지 않았다면...
						if(bLongTouch == false)
						{
							fTouchTime = Time.time - fDownTime;
							// CalcPosValue was set by the previous Move frame; a drift of 0.1 or
							// more on either axis cancels the selection.
							if(CalcPosValue.x < 0.1f && CalcPosValue.x > -0.1f && CalcPosValue.y < 0.1f && CalcPosValue.y > -0.1f)
							{
							}
							else
							{
								kMain.out_cat.SetActive(false);
								Select_Cat = null;
								bLongTouch = false;
								bSelect_Cat_Object = false;
							}
						
							// The indicator hovers 0.2 units above the pointer, and its bar shows
							// the elapsed seconds.
							kMain.out_cat.transform.position = hit.point + Vector3.up * 0.2f;
							kMain.out_cat_bar.value = fTouchTime;
							// 1초가 넘으면 롱 터치			        
							if(fTouchTime > 1)
							{
								// After more than one second the touch counts as long, and the
								// result depends on the view and on the cat under the pointer.
								kMain.out_cat.SetActive(false);
								if(hit.collider.tag == "Cat")
								{
									if(kMain.GetCurrentView() == 5)
									{
										// 긴급 요양소에 보낸다.
										kMain.LoveRoomOutCat(Select_Cat);
										Select_Cat = null;
										bLongTouch = false;
										bSelect_Cat_Object = false;
									}
									else
									{
										// Outside view 5 the cat goes to the waiting room only if
										// the pointer is still on the same cat and its iStopCount
										// is not positive.
										if(Select_Cat == hit.collider.GetComponent<CCatObject>().GetCatSlot())
										{
											// 캣 이동 제한
											if(Select_Cat.iStopCount > 0)
											{
												Select_Cat = null;
												bLongTouch = false;
												bSelect_Cat_Object = false;
												return;
											}
											
											CGameManager.Instance.InsertWaitRoom(Select_Cat, kMain.InserRoomRefresh);
											Select_Cat = null;	
											
											bLongTouch = false;
											bSelect_Cat_Object = false;
										}
									}
								}							
							}
						}
						else
						{
							// Drag 정보를 전달한다...
							CGameManager.Instance.CatDrag(hit.point);
						}
					}
					else
					{
						// With neither a waiting cat nor an armed long touch, the indicator is
						// hidden.
						kMain.out_cat.SetActive(false);
					}

					// This displacement drives the scroll flag below and the next frame's
					// tolerance check.
					CalcPosValue = DownPos - MovePos;

					// Example: DownPos.x 0 and MovePos.x 0.35 give a CalcPosValue.x of -0.35,
					// whose magnitude exceeds 0.3, so scrolling turns on.
					if(Mathf.Abs(CalcPosValue.x) > 0.3f || Mathf.Abs(CalcPosValue.y) > 0.3f)
					{
						// 스크롤이 가능하다.
						bScrolling = true;	
					}
				}
            }
			// 하오어나 중지할때...
			else if (statInput == TouchManager.StatInput.Up)
			{	
				// 롱터치 다운 로직을 종료한다.
				bLongTouch = false;
				bSelect_Cat_Object = false;				
				kMain.out_cat.SetActive(false);
				
				// 업 시간을 측정한다.
				fUpTime = Time.time - fDownTime;
				// A tap that starts and ends on the same object whose parent has FeelUI goes to
				// that UI, and the return skips all cat handling.
				if(kTouchDownObj == hit.collider.gameObject)
				{
					// 2D 버튼에 대한 처리...
					if(kTouchDownObj.transform.parent.GetComponent<FeelUI>() != null)
					{					
						hit.transform.parent.GetComponent<FeelUI>().TouchEvent(kTouchDownObj);
						// 여기서 종료를 하여 캣의 이동을 판단하지 않는다..
						return;
					}
				}

				// View 1 resets all selection state on Up, whichever branch runs.
				if(kMain.GetCurrentView() == 1)
				{
					// A release within 0.15 s on the same waiting cat opens its info popup and
					// ends the selection.
					if(Select_Cat != null)
					{
						// 터치한 대기 Slot의 야옹이면...
						if(hit.collider.tag == "CatWait" 
						&& Select_Cat == hit.collider.transform.GetComponent<CCatObject>().GetCatSlot()
						&& fUpTime < 0.15f)
						{
							// 터치 처리
							kMain.SetCatInfoPopup(Select_Cat);
							Select_Cat = null;
							bCatWait = false;
							
							bLongTouch = false;
							bSelect_Cat_Object = false;
							CGameManager.Instance.CatDrop();
						}
					
						// 고양이가 꼬리를 치고 갔다면
						if(Select_Cat != null)
						{
							// 거리가 멀다..
							if(Vector3.Distance(DownPos, MovePos) > 0.3f)
							{
								// A drag longer than 0.3 units that ends on "bg_01" drops the cat,
								// then shows text 400073 for iLocation 5 or the kick popup
								// otherwise.
								if(hit.collider.name == "bg_01")
								{
									CGameManager.Instance.CatDrop();
									if(Select_Cat.iLocation == 5)
									{
										CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(400073));
									}
									else	kMain.SetCatKickPopup(Select_Cat);
								}
							}
						}
						Select_Cat = null;
						bScrolling = false;
						bLongTouch = false;
						bSelect_Cat_Object = false;
						bCatWait = false;
					}
					else
					{
						Select_Cat = null;
						bScrolling = false;
						bLongTouch = false;
						bSelect_Cat_Object = false;
						bCatWait = false;
					}
				}
				else
				{
					// 스크롤이 된상태라면
					if(bScrolling && Select_Cat == null)
					{
						// x축 이동이 없다...
						if(CalcPosValue.x > -0.2f && CalcPosValue.x < 0.2f)
						{
							// Example: a CalcPosValue of (0.1, 0.5) is within the x band and above
							// 0.4, so FloorStanceUp is called.
							if(CalcPosValue.y > 0.4f)		kMain.FloorStanceUp();
							else if(CalcPosValue.y < -0.4f)	kMain.FloorStanceDown();
						}
					}
					// 스크롤 체크 해제...
					bScrolling = false;
					
					// Without a selected cat, Up ends here after clearing the flags.
					if(Select_Cat == null)
					{
						bLongTouch = false;
						bSelect_Cat_Object = false;
						bCatWait = false;
						
						return;
					}
					// 현재 야옹이 위치를 캐치 종료...
					CGameManager.Instance.CatDrop();
					
					// Dropping on a floor inserts the cat into that view and floor; in view 4 only
					// a cat with a positive iStopCount is inserted.
					if(hit.collider.tag == "Floor")
					{
						int CatFloor = 0,i;
						CatFloor = hit.collider.transform.GetComponent<CFloorObject>().GetFloor();
						i = kMain.GetCurrentView();
						// 식당에서는 청소 로봇만 이동한다
						if(i != 4 || Select_Cat.iStopCount > 0)
						{
							CGameManager.Instance.InsertRoom(Select_Cat, i, CatFloor, kMain.InserRoomRefresh);
							Select_Cat = null;	
						}
					}
					else if(hit.collider.tag == "CatWait")
					{
						// 터치한 대기 Slot의 야옹이면...
						if(Select_Cat == hit.collider.transform.GetComponent<CCatObject>().GetCatSlot()
						&& fUpTime < 0.2f)
						{
							// 터치 처리
							kMain.SetCatInfoPopup(Select_Cat);							
							// A release within 0.2 s on the same waiting cat counts as a tap and
							// opens the info popup.
							Select_Cat = null;
							Select_Cat = null;
							bCatWait = false;
							
							bLongTouch = false;
							bSelect_Cat_Object = false;
							CGameManager.Instance.CatDrop();							
						}
					}
					else if(hit.collider.tag == "LoveSlot")
					{
						// "slot_01" accepts only a cat at iLevel 5 and otherwise shows text
						// 100016; the floor comes from the slot's great-grandparent.
						if(hit.collider.transform.parent.name == "slot_01")
						{
							if(Select_Cat.iLevel == 5)
							{
								int CatFloor = hit.collider.transform.parent.parent.parent.GetComponent<CFloorObject>().GetFloor();
								// A stopped cat is not taken.
								if(Select_Cat.iStopCount <= 0)	kMain.InsertLoveSlot(CatFloor, Select_Cat, kMain.InserRoomRefresh);
							}
							else
							{
								CGameManager.Instance.DisplaySystemPop(CGameManager.Instance.GetText(100016));
							}
						}
						else
						{
							int CatFloor = hit.collider.transform.parent.parent.parent.GetComponent<CFloorObject>().GetFloor();
							if(Select_Cat.iStopCount <= 0)	kMain.InsertLoveSlot(CatFloor, Select_Cat, kMain.InserRoomRefresh);							
						}
						// The selection is dropped whether or not the love-slot insert ran.
						Select_Cat = null;
					}
					else if(hit.collider.tag == "Cat")
					{
						// 잡았던 고양이와 같은 고양이
						if(hit.collider.GetComponent<CCatObject>().GetCatSlot() == Select_Cat)
						{
							// Releasing on the cat that was picked acts by view: view 5 sends it
							// out, view 4 shows a popup or sends it to the waiting room, and views
							// 2 and 3 show a popup or zoom.
							if(kMain.GetCurrentView() == 5)
							{
								// 긴급 요양소에 보낸다.
								kMain.LoveRoomOutCat(Select_Cat);
							}
							// 식당 청소캣 이라면
							else if(kMain.GetCurrentView() == 4)
							{
								// 청소 로봇이 동작 중...
								if(Select_Cat.iStopCount > 0)
								{
									// 클리어를 시킬것인가
									kMain.SetCafeRefreshCatPopup(Select_Cat);
								}
								else
								{
									CGameManager.Instance.InsertWaitRoom(Select_Cat, kMain.InserRoomRefresh);
								}
							}
							else if(kMain.GetCurrentView() == 3 || kMain.GetCurrentView() == 2)
							{
								if(Select_Cat.iStopCount > 0)
								{
									kMain.SetRefreshPopup(Select_Cat);
								}
								else
								{
									// This uses fTouchTime from the last Move frame, so the cat
									// zooms only when that was 0.5 s or less.
									if(fTouchTime <= 0.5f)
									{
										kMain.ZoomCat(hit.collider.gameObject);
									}
								}
							}
							// 그외에 캣들은
							else
							{
								if(fUpTime < 0.2f)
								{									
									Select_Cat = null;								
								}
							}							
						}
					}					
										
					// Every path that reaches this point clears the selection and drops the
					// dragged cat.
					Select_Cat = null;			
					bCatWait = false;

					bLongTouch = false;
					bSelect_Cat_Object = false;
					CGameManager.Instance.CatDrop();
				}
			}
		}
	}
	
	/// <summary>
	/// 단일 마우스일때 처리
	/// </summary>
	private void InpuMouse()
	{
		// On the press frame GetMouseButton is also true, so Down is followed by Move in the same
		// frame.
		if (Input.GetMouseButtonDown(0))
		{
			DoRayCast(Input.mousePosition, TouchManager.StatInput.Down);
		}

		if (Input.GetMouseButton(0))
		{
            DoRayCast(Input.mousePosition, TouchManager.StatInput.Move);
        }

		if (Input.GetMouseButtonUp(0))
		{
			DoRayCast(Input.mousePosition, TouchManager.StatInput.Up);
		}
	}
		
	void Update()
	{
		// Touch input is used on Android and iPhone; every other platform uses the left mouse
		// button.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			InputTouch();
		}
		else
		{
			InpuMouse();
		}
	}
}
