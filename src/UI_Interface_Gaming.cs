/*
 * Drives the in-game HUD. Init sets the form type, binds the pause, two bag and rocket buttons,
 * subscribes six game events and caches child nodes; OnDestory removes the same six subscriptions.
 * Refresh redraws money, cap slots, floor, bag buttons, rocket button, gold-mode stopwatch and
 * time-out panel from GL_CoreData, GL_Character and GL_Game, then initialises the charge bar.
 * Event handlers redraw single parts during play, and onUpdate ticks the stopwatch. Three flags
 * together decide whether the rocket button shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SUIFW;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Interface_Gaming : BaseUIForm 
{
	/// <summary>
	/// Icons that SetBag puts on a bag button for bomb and magnet props; assigned in the inspector.
	/// </summary>
	public Sprite pathMagnet;
	public Sprite pathBomb;
	
	/// <summary>
	/// The rocket button shows only while isPayRocketEnough is true, isLessThan10Layer is true and
	/// isUseRocket is false. RefreshRocket resets these flags, and Event_FloorChange and Btn_Rocket
	/// change them.
	/// </summary>
	private bool isLessThan10Layer = true;
	private bool isUseRocket = false;
	private bool isPayRocketEnough = false;

	private bool isOpenCountDownTime = false;
	
	//计时器
	private Text _stopWatch; 
	
	private GameObject _props_magnet;
	private GameObject _props_smog;

	//充能
	private UI_Gaming_ChargeBar _chargeBar;
	
	//————————————————UI界面渲染 流程 如下————————————————————
	
	//1》》首先渲染會觸發 Init 函數 ，可以在里面初始化UI界面的基础数据、还有赋值UIType.
	public override void Init()
	{
		CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
		CurrentUIType.UIForms_Type = UIFormType.Normal;
		CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
		RigisterButtonObjectEvent("btn_pause",(go)=>
		{
			Btn_Pause();
		});
		RigisterButtonObjectEvent("btn_bag1",(go)=>
		{
			Btn_Bag1();
		});
		RigisterButtonObjectEvent("btn_bag2",(go)=>
		{
			Btn_Bag2();
		});
		RigisterButtonObjectEvent("btn_rocket",(go)=>
		{
			Btn_Rocket();
		});
		GL_GameEvent._instance.RegisterEvent(EEventID.GameState,Event_GameState);
		GL_GameEvent._instance.RegisterEvent(EEventID.UI_GetGem,Event_GetGem);
		GL_GameEvent._instance.RegisterEvent(EEventID.Playing_CapNum,Event_CapChange);
		GL_GameEvent._instance.RegisterEvent(EEventID.Playing_Money,Event_GetMoney);
		GL_GameEvent._instance.RegisterEvent(EEventID.Playing_RowNum,Event_FloorChange);
		GL_GameEvent._instance.RegisterEvent(EEventID.Playing_AddBag,Event_BagAdd);
		_props_magnet = UnityHelper.FindTheChildNode(gameObject, "img_magnet").gameObject;
		_props_smog = UnityHelper.FindTheChildNode(gameObject, "img_smog").gameObject;
		_chargeBar = UnityHelper.GetTheChildNodeComponetScripts<UI_Gaming_ChargeBar>(gameObject, "chargeBar");
	}

	/// <summary>
	/// Unregisters exactly the six handlers Init registered, pairing each subscription with a
	/// removal.
	/// </summary>
	public override void OnDestory()
	{
		GL_GameEvent._instance.UnregisterEvent(EEventID.GameState,Event_GameState);
		GL_GameEvent._instance.UnregisterEvent(EEventID.UI_GetGem,Event_GetGem);
		GL_GameEvent._instance.UnregisterEvent(EEventID.Playing_Money,Event_GetMoney);
		GL_GameEvent._instance.UnregisterEvent(EEventID.Playing_CapNum,Event_CapChange);
		GL_GameEvent._instance.UnregisterEvent(EEventID.Playing_RowNum,Event_FloorChange);
		GL_GameEvent._instance.UnregisterEvent(EEventID.Playing_AddBag,Event_BagAdd);
	}
	
	//类似Mono里面的Update方法，但注意：UI界面的刷新不要Update方法来one by one里面更新
	public override void onUpdate()
	{
		if (isOpenCountDownTime && _stopWatch != null)
		{
			// The time is truncated to whole seconds, and any value of zero or below is shown as
			// 0.
			int time = (int) GL_Game._instance.GetGoldTime();
			if (time <= 0)
			{
				_stopWatch.text = UnityHelper.GetSecondString(0);
			}
			else
			{
				_stopWatch.text = UnityHelper.GetSecondString(time);				
			}

		}
		// This only turns the panel on; Refresh is where it is hidden again.
		if (GL_Character._instance.CharacterState == ECharacterState.TimeOut)
		{
			RefreshTimeOut(true);
		}
	}

	#region 2 刷新

	//3》》 Init函数执行完毕之后，canvas挂载的脚本会触发 OpenUIForms 方法 即打开UIForm 
	//挂载脚本加载UIForm
	public override void Refresh()
	{
		RefreshMoney();
		RefreshCap();
		RefreshFloor();
		RefreshBag();
		RefreshRocket();
		RefreshGoldenMode();
		RefreshTimeOut(false);
		_chargeBar.Init();
	}
	
	//这里是刷新语言，建议对每一个UI界面 添加此方法
	public override void RefreshLanguage()
	{
		
	}
	
	#endregion
	
	#region Refresh

	private void RefreshMoney()
	{
		var curMoneyNum = GL_CoreData._instance._curGameData._moneyNum;
		var t = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_coinNum");

		if (t != null)
		{
			t.text = curMoneyNum.ToString();
		}
	}

	private void RefreshCap()
	{
		var cap = GL_CoreData._instance._curGameData._curCapNum;
		var maxCap = GL_CoreData._instance._curGameData._maxCapNum;
		Transform capRoot = UnityHelper.FindTheChildNode(gameObject, "cap_root");

		if (capRoot != null)
		{

			// Slots are walked from the last child backwards, so i counts from the end. With 5
			// children, maxCap 3 and cap 2, the last three slots show, and the first child is
			// active only in the last two.
			for (int i = 0; i < capRoot.childCount; i++)
			{
				capRoot.GetChild(capRoot.childCount - i - 1).gameObject.SetActive(i < maxCap);
				capRoot.GetChild(capRoot.childCount - i - 1).GetChild(0).gameObject.SetActive(i < cap);
			}
		}
	}

	private void RefreshFloor()
	{
		if (GL_Game._instance.GameMode == EGameMode.Gold)
		{
			Transform fl = UnityHelper.FindTheChildNode(gameObject, "t_floor");
			fl.gameObject.SetActive(false);
		}else{
			Transform fl = UnityHelper.FindTheChildNode(gameObject, "t_floor");
			fl.gameObject.SetActive(true);
			int rowNum = GL_CoreData._instance._curGameData._rowNum;

			var t = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_floor");

			if (t != null)
			{
				t.text = rowNum.ToString();
			}
		}
	}

	//bag system uses two buttons: btn_bag1, btn_bag2.
	private void RefreshBag()
	{
		Transform btn_1 = UnityHelper.FindTheChildNode(gameObject, "btn_bag1");
		Transform btn_2 = UnityHelper.FindTheChildNode(gameObject, "btn_bag2");
		List<GL_Scene_Props> bagList = GL_Character._instance._bagList;

		// Button visibility follows the bag size. Only 0 to 2 items are handled; a larger count
		// logs and leaves the buttons as they were.
		switch (bagList.Count)
		{
			case 0:
				btn_1.gameObject.SetActive(false);
				btn_2.gameObject.SetActive(false);
				break;
			case 1:
				btn_1.gameObject.SetActive(true);
				btn_2.gameObject.SetActive(false);
				SetBag(0,btn_1.GetComponent<Image>());
				break;
			case 2:
				btn_1.gameObject.SetActive(true);
				btn_2.gameObject.SetActive(true);
				SetBag(0,btn_1.GetComponent<Image>());
				SetBag(1,btn_2.GetComponent<Image>());
				break;
			default:
				Debug.Log("????") ;
				break;
		}
	}

	private void SetBag(int bagIndex,Image img)
	{
		var prop = GL_Character._instance._bagList[bagIndex];
		// Prop types other than Bomb and Magnet keep whatever sprite the button already had.
		switch (prop._propsType)
		{
			case EPropsType.Bomb:
				img.overrideSprite = pathBomb;
				break;
			case EPropsType.Magnet:
				img.overrideSprite = pathMagnet;
				break;
		}
	}

	private void RefreshRocket(){
		Transform btn_rocket = UnityHelper.FindTheChildNode(gameObject, "btn_rocket");
		// The cost matches the AddMoney(-50) in Btn_Rocket. It is checked against the archived
		// total money, not the current game's money.
		int rocket_cost = 50;
		isPayRocketEnough = rocket_cost <= GL_CoreData._instance._archivedData_Character._totalMoney ? true : false; 
		// Resetting here makes the rocket available again whenever money allows. This runs from
		// Refresh and when the BeforeGame state event arrives.
		isUseRocket = false;
		isLessThan10Layer = true;

		// During GamePrepare or in gold mode the button is hidden whatever the flags say.
		if (GL_Game._instance.GameState == EGameState.GamePrepare || GL_Game._instance.GameMode == EGameMode.Gold)
		{
			btn_rocket.gameObject.SetActive(false);
		}else {
			if (isPayRocketEnough && isLessThan10Layer && !isUseRocket)
			{
				btn_rocket.gameObject.SetActive(true);
			}else{
				btn_rocket.gameObject.SetActive(false);
			}
		}
	}

	
	private void RefreshGoldenMode()
	{
		bool isGold = GL_Game._instance.GameMode == EGameMode.Gold;
		var root = UnityHelper.FindTheChildNode(this.gameObject, "root_countBackTime");

		if (root != null)
		{
			root.gameObject.SetActive(isGold);
			// _stopWatch is looked up only when the root exists; while it stays null, onUpdate
			// skips the countdown text.
			_stopWatch = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_stopWatch");
		}

		isOpenCountDownTime = isGold;
	}

	/// <summary>
	/// Re-applies the three-flag rule to the button without recomputing the flags.
	/// </summary>
	private void SetRocketBtn()
	{
		Transform btn_rocket = UnityHelper.FindTheChildNode(gameObject, "btn_rocket");
		if (isPayRocketEnough && isLessThan10Layer && !isUseRocket)
		{
			btn_rocket.gameObject.SetActive(true);
		}
		else
		{
			btn_rocket.gameObject.SetActive(false);		
		}
	}

	private void RefreshTimeOut(bool b)
	{
		var root = UnityHelper.FindTheChildNode(this.gameObject, "obj_timeOut");
		root.gameObject.SetActive(b);
	}
	#endregion

	#region Click

	
	private void Btn_Pause()
	{
		GL_Game._instance.GamePause(true);
		OpenUIForm("GamingPause");
	}

	private void Btn_Bag1()
	{
		Debug.Log("bag1");
		var bag = GL_Character._instance._bagList;
		if (bag.Count >= 1)
		{
			GL_Character._instance.UseBagProps(0);			
		}
		RefreshBag();
	}
	
	private void Btn_Bag2()
	{
		Debug.Log("bag2");
		var bag = GL_Character._instance._bagList;
		if (bag.Count >= 2)
		{
			GL_Character._instance.UseBagProps(1);			
		}
		RefreshBag();
	}

	void Btn_Rocket()
	{
		// The rocket is refused while the character is dropping or dead. Otherwise it charges 50,
		// spawns the special rocket prop and sets its state to born and then activate. It then
		// forces the game into Playing and marks the rocket used, which hides the button.
		if (GL_Character._instance.CharacterState == ECharacterState.Drop ||
		    GL_Character._instance.CharacterState == ECharacterState.Dead)
			return;
		
		GL_CoreData._instance.AddMoney(-50);
		GL_Scene_Props prop = GL_Scene_Refresh._instance.RefreshRocket_Special();
		prop.State = EPropsState.born;
		prop.State = EPropsState.activate;
		GL_Game._instance.GameState = EGameState.Playing;
		isUseRocket = true;
		GL_Game._instance.PlayAudio(EAudioType.Spring);
		SetRocketBtn();
	}

	#endregion

	#region Event

	private void Event_GameState(EventParam param)
	{
		EGameState state = ((EventParam<EGameState>) param)._param;

		if (state == EGameState.BeforeGame)
		{
			RefreshRocket();
		}
	}
	
	private void Event_GetGem(EventParam param)
	{
		// The payload carries the gem amount and the world position where it was collected.
		int coin = ((EventParam<int, Vector3>) param)._param;
		Vector3 pos = ((EventParam<int, Vector3>) param)._param2;
		// The world point goes through the main camera's viewport into the UI camera's world
		// space, so the text appears over the pickup on screen.
		Vector3 vPos = Camera.main.WorldToViewportPoint(pos);
		Vector3 gamePos = UnityHelper.GetUICamera().ViewportToWorldPoint(vPos);
		Transform gemObj = UnityHelper.FindTheChildNode(gameObject, "anim_gemGet");

		if (gemObj != null)
		{
			var newObj = Instantiate(gemObj.gameObject);
			newObj.transform.parent = transform;
			newObj.transform.position = gamePos;
			gemObj.GetComponent<RectTransform>().anchoredPosition += Vector2.up * 10;

			newObj.transform.rotation = Quaternion.identity;
			newObj.transform.localScale = Vector3.one;
			newObj.GetComponent<Text>().text = "+" + coin;
			// Both coroutines run on the UI manager. One moves the clone up 20 over 1 second and
			// then destroys it; the other applies TextAlpha_Change to its text with 1, 0, 1.
			Singleton<UI_Diplomats>._instance.GetUIManager().ContinueCoroutine(Anim_GemGet(newObj,20,1));
			Singleton<UI_Diplomats>._instance.GetUIManager().ContinueCoroutine(UnityHelper.TextAlpha_Change(newObj.GetComponent<Text>(), 1, 0, 1) );
		}
	}
	
	/// <summary>
	/// Lerps anchoredPosition from the start point to dis units above it over time seconds, then
	/// destroys obj. For example, with dis 20 and time 1, a timer of 0.5 puts it 10 up. Lerp clamps
	/// t, so the last frame lands exactly on the end point.
	/// </summary>
	public IEnumerator Anim_GemGet(GameObject obj,float dis,float time)
	{
		float timer = 0;
		Vector2 startDis = obj.GetComponent<RectTransform>().anchoredPosition;
		Vector2 endDis = obj.GetComponent<RectTransform>().anchoredPosition + Vector2.up * dis;

		while (timer <= time)
		{
			timer += Time.deltaTime;
			obj.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(startDis, endDis, timer / time);
			yield return null;
		}

		Destroy(obj);
		yield return null;
	}

	void Event_GetMoney(EventParam eventParam)
	{
		int value = ((EventParam<int>) eventParam)._param;
		int curMoneyNum = GL_CoreData._instance._curGameData._moneyNum;
		var t = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_coinNum");
		if (t != null)
		{
			t.text = curMoneyNum.ToString();
		}
	}

	void Event_CapChange(EventParam eventParam)
	{
		RefreshCap();
	}
	
	void Event_FloorChange(EventParam eventParam)
	{
		RefreshFloor();
		int rowNum = GL_CoreData._instance._curGameData._rowNum;

		// At ten rows or fewer the rocket stays eligible. From row 11 the flag clears and the
		// button is hidden at once.
		if (rowNum <= 10)
		{
			isLessThan10Layer = true;
		}
		else
		{
			isLessThan10Layer = false;
			SetRocketBtn();
		}
	}
	
	void Event_BagAdd(EventParam eventParam)
	{
		RefreshBag();
	}
	
	
	#endregion
}
