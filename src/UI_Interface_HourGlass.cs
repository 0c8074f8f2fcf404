/*
 * MonoBehaviour icon for a box. Init stores the box data and caches the countdown node and box
 * image, then Refresh shows or hides them according to the box state. While the state is Opening,
 * Update writes the remaining time each frame. Once that time reaches zero, Update fetches fresh
 * data from GL_BoxSystem and redraws.
 */
using SUIFW;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Interface_HourGlass : MonoBehaviour
{
	private SBoxFloatingIcon _data;
	public Sprite _box_open;
	public Sprite _box_close;
	public Animation _hourGlass;
	public Text t_boxCountDown;

	private GameObject _countDown;
	private Image _box;
	
	private bool _isRefresh;
	public void Init(SBoxFloatingIcon data)
	{
		_data = data;
		_countDown = UnityHelper.FindTheChildNode(gameObject, "obj_countDown").gameObject;
		_box = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_box");
		Refresh();
		_isRefresh = false;
	}

	private void Refresh()
	{
		t_boxCountDown.gameObject.SetActive(_data._boxState == EBoxState.Opening);
		switch (_data._boxState)
		{
			case EBoxState.Opening:
				gameObject.SetActive(true);
				_countDown.SetActive(true);
				_box.overrideSprite = _box_close;
				break;
			case EBoxState.CanOpen:
				gameObject.SetActive(true);
				_countDown.SetActive(false);
				_box.overrideSprite = _box_open;
				break;
			case EBoxState.NotOpen:
				gameObject.SetActive(true);
				_countDown.SetActive(false);
				_box.overrideSprite = _box_close;
				break;
			default:
				// Any state other than the three listed hides the whole icon.
				gameObject.SetActive(false);
				break;
		}
	}

	private void Update()
	{
		if (_data._boxState == EBoxState.Opening)
		{
			int time = _data._box._uiShowTime;
			if (time <= 0)
			{
				_data = GL_BoxSystem._instance.UI_BoxFloatingIcon();
				Refresh();
			}
			else
			{
				t_boxCountDown.text = UnityHelper.GetSecondString(time);
			}
		}	
	}
}
