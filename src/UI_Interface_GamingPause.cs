/*
 * Pause pop-up. Resume unpauses the game and closes this form. Restart and home close it first and
 * then ask GL_Game for an interface jump to GameRefresh or GameMain.
 */
using SUIFW;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Interface_GamingPause : BaseUIForm 
{
	//————————————————UI界面渲染 流程 如下————————————————————

	//1》》首先渲染會觸發 Init 函數 ，可以在里面初始化UI界面的基础数据、还有赋值UIType.
	public override void Init()
	{
		CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
		CurrentUIType.UIForms_Type = UIFormType.PopUp;
		CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
		RigisterButtonObjectEvent("btn_resume",(go)=>
		{
			Btn_Resume();
		});
		RigisterButtonObjectEvent("btn_restart",(go)=>
		{
			Btn_Restart();
		});
		RigisterButtonObjectEvent("btn_home",(go)=>
		{
			Btn_Home();
		});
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

	private void Btn_Resume()
	{
		// Pairs with the GamePause(true) that the gaming HUD calls before it opens this form.
		GL_Game._instance.GamePause(false);
		CloseUIForm();
	}

	private void Btn_Restart()
	{
		CloseUIForm();
		GL_Game._instance.GameInterfaceJump(EGameInterfaceJumpType.GameRefresh);
	}

	private void Btn_Home()
	{
		CloseUIForm();
		GL_Game._instance.GameInterfaceJump(EGameInterfaceJumpType.GameMain);
	}

	#endregion
}
