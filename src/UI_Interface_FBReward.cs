/*
 * Shows a reward-box pop-up. InitData stores a Data_FBReward, and Refresh then shows only the
 * sprite animation that matches its box quality and plays it. When that animation finishes, its
 * callback puts the data's sprite on the reward image at native size and shows it together with
 * the effect object. The back button closes this form and opens "Ranking". Refresh reads _data, so
 * InitData must run first.
 */
using SUIFW;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Interface_FBReward : BaseUIForm
{
	private UGUISpriteAnimation _gold;
	private UGUISpriteAnimation _silver;
	private UGUISpriteAnimation _wooden;
	private Image _reward;
	private GameObject _effect;
	private Data_FBReward _data;
	private EItemQuality _type;
	
	
	public override void Init()
	{
		CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
		CurrentUIType.UIForms_Type = UIFormType.PopUp;
		CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
		_gold = UnityHelper.GetTheChildNodeComponetScripts<UGUISpriteAnimation>(gameObject, "gold");
		_silver = UnityHelper.GetTheChildNodeComponetScripts<UGUISpriteAnimation>(gameObject, "silver");
		_wooden = UnityHelper.GetTheChildNodeComponetScripts<UGUISpriteAnimation>(gameObject, "wood");
		_reward = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "reward");
		_effect = UnityHelper.FindTheChildNode(gameObject, "effect").gameObject;
		RigisterButtonObjectEvent("btn_back",(go) =>
		{
			Btn_Back();
		});
	}
	
	
	private void Btn_Back()
	{
		CloseUIForm();
		OpenUIForm("Ranking");
	}
	
	//类似Mono里面的Update方法，但注意：UI界面的刷新不要Update方法来one by one里面更新

	public override void onUpdate()
	{
		
	}
	public override void Refresh()
	{
		_gold.gameObject.SetActive(_data._boxType == EItemQuality.Gold);
		_silver.gameObject.SetActive(_data._boxType == EItemQuality.Silver);
		_wooden.gameObject.SetActive(_data._boxType == EItemQuality.Wooden);
		// Reward and effect start hidden so that they appear only after the box animation
		// completes.
		_reward.gameObject.SetActive(false);
		_effect.gameObject.SetActive(false);
		UGUISpriteAnimation anim = null;
		switch (_data._boxType)
		{
			case EItemQuality.Gold:
				anim = _gold;
				break;
			case EItemQuality.Silver:
				anim = _silver;
				break;
			case EItemQuality.Wooden:
				anim = _wooden;
				break;
			// Any other quality leaves anim null, so nothing plays and the reward stays hidden.
			default:
				break;
		}

		if (anim != null)
		{
			anim.Play(() =>
			{
				_reward.sprite = _data._sprite;
				_reward.overrideSprite = _data._sprite;
				_reward.SetNativeSize();
				_reward.gameObject.SetActive(true);
				_effect.gameObject.SetActive(true);
			});
		}
	}

	
	//这里是刷新语言，建议对每一个UI界面 添加此方法
	public override void RefreshLanguage()
	{
		
	}

	public override void InitData(object data)
	{
		_data = data as Data_FBReward;
	}
}

/// <summary>
/// Payload for InitData: which box animation to play and which sprite to reveal afterwards.
/// </summary>
public class Data_FBReward
{
	public EItemQuality _boxType;
	public Sprite _sprite;
}
