/*
 * In-app purchase screen. Init sets the form type, makes back close it, reads the stored total
 * money and wires the first seven cells under "context2" to buy a product id through GL_IAP_Logic.
 * Refresh_Money counts the coin label up to the stored total. Refresh_Good clones a "cell_good"
 * template under "context" for four products through CreateGood.
 */
using SUIFW;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Interface_InternalPurchase : BaseUIForm
{
	//————————————————UI界面渲染 流程 如下————————————————————
	public Sprite _img_inapp1;
	public Sprite _img_inapp2;
	public Sprite _img_inapp3;
	public Sprite _img_inapp4;

	private int _curMoney;
	private Transform _context;
	//1》》首先渲染會觸發 Init 函數 ，可以在里面初始化UI界面的基础数据、还有赋值UIType.
	public override void Init()
	{
		CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
		CurrentUIType.UIForms_Type = UIFormType.Normal;
		CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
		RigisterButtonObjectEvent("btn_back",(go)=>
		{
			Btn_Back();
		});
		
		_curMoney = GL_CoreData._instance._archivedData_Character._totalMoney;
		_context = UnityHelper.FindTheChildNode(gameObject, "context2");

		for (int i = 0; i < _context.childCount; i++)
		{
			// Declared inside the loop, so each button's lambda captures its own id rather than
			// the last one assigned.
			string iap = string.Empty;

			// Only children 0 to 6 get a listener, and the index picks the product id; any further
			// children are left unwired.
			switch (i)
			{
				case 0	:
				case 1	:
				case 2	:
				case 3	:
				case 4	:
				case 5	:
				case 6	:
					switch (i)
					{
						case 0:iap = "no_ads";break;
						case 1:iap = "unlock_animals";break;
						case 2:iap = "unlock_accessories";break;
						case 3:iap = "unlock_tails";break;
						case 4:iap = "small_coins";break;
						case 5:iap = "bundle_coins";break;
						case 6:iap = "chest_coins";break;
					}
					Transform cell = _context.GetChild(i);
					var btn = UnityHelper.GetTheChildNodeComponetScripts<Button>(cell.gameObject, "btn");
					btn.onClick.AddListener(() =>
					{
						Debug.Log(iap);
						GL_IAP_Logic._instance.BuyProduct(iap);
					});
					break;
			}
		}
	}
	
	//类似Mono里面的Update方法，但注意：UI界面的刷新不要Update方法来one by one里面更新
	public override void onUpdate()
	{
		
	}
	
	#region 2 刷新

	//3》》 Init函数执行完毕之后，canvas挂载的脚本会触发 OpenUIForms 方法 即打开UIForm 
	//挂载脚本加载UIForm
	public override void Refresh()
	{
		
	}
	
	//这里是刷新语言，建议对每一个UI界面 添加此方法
	public override void RefreshLanguage()
	{
		
	}


	void Refresh_Money()
	{
		int money = GL_CoreData._instance._archivedData_Character._totalMoney;
		var t = UnityHelper.GetTheChildNodeComponetScripts<Text>(this.gameObject, "t_coinNum");
		// The label is driven by UnityHelper.NumChange with 0, money and 0.4. Its callback updates
		// the text and stores money in _curMoney.
		UIManager.GetInstance().ContinueCoroutine(UnityHelper.NumChange(0, money, 0.4f, (obj) =>
		{
			if (t != null)
			{
				t.text = obj.ToString();
			}
			_curMoney = money;
		}));		
	}
	
	
	void Refresh_Good()
	{
		// Only the first product's reward text comes from Show(501); the other three use fixed
		// amounts.
		string diamond = Show(501);
		CreateGood(_img_inapp1,"$ 1.49",diamond,"no_ads");	
		CreateGood(_img_inapp2,"$ 0.99","3000","small_coins");	
		CreateGood(_img_inapp3,"$ 1.49","8000","bundle_coins");	
		CreateGood(_img_inapp4,"$ 2.49","15000","chest_coins");	
	}
	private void CreateGood(Sprite sprite, string price, string reward,string iapID)
	{
		Transform content = UnityHelper.FindTheChildNode(gameObject, "context");
		UI_InterfaceCell_Good cell_Good = UnityHelper.GetTheChildNodeComponetScripts<UI_InterfaceCell_Good>(gameObject, "cell_good");
		Data_Good data_Good = new Data_Good();
		data_Good._price = price;
		data_Good._sprite = sprite;
		data_Good._reward = reward;
		data_Good._iapID = iapID;

		// Each call clones the template under "context" with zero local position, identity
		// rotation and unit scale, then fills it through Init with a new Data_Good.
		var newObj = Instantiate(cell_Good.gameObject);
		newObj.transform.parent = content;
		newObj.transform.localPosition = Vector3.zero;
		newObj.transform.rotation = Quaternion.identity;
		newObj.transform.localScale = Vector3.one;
		
		UI_InterfaceCell_Good g = newObj.GetComponent<UI_InterfaceCell_Good>();
		g.Init(data_Good);
	}

	private void Btn_Back()
	{
		CloseUIForm();
	}

	#endregion
}
