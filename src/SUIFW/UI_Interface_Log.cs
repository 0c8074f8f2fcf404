/*
 * A message pop-up: Init sets it as an impenetrable pop-up and makes the "btn" child close it.
 * InitData writes the passed object, read as a string, into the child Text named "Text".
 */
using SUIFW;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace SUIFW
{
    public class UI_Interface_Log : BaseUIForm
    {
	    public override void RefreshLanguage()
	    {
		    
	    }

	    public override void Refresh()
	    {
	    }

	    //类似Mono里面的Update方法，但注意：UI界面的刷新不要Update方法来one by one里面更新
	    public override void onUpdate()
	    {
        
	    }
	    public override void Init()
	    {
		    CurrentUIType.UIForms_Type = UIFormType.PopUp;
		    CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
		    CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
		    RigisterButtonObjectEvent("btn", (GameObject go) => {
			    CloseUIForm();
		    });
	    }

	    public override void InitData(object data)
	    {
		    var t = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "Text");
		    if (t != null)
		    {
			    // A non-string argument turns into null through the as cast.
			    t.text =  data as string;
		    }
	    }
    }
}
