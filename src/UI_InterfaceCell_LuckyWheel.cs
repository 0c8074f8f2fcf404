/*
 * Shows one lucky wheel slot from its reward data. Init caches the reward image, value text,
 * background and shadow, then Refresh sets the sprite, shows the shadow for a reward being cashed,
 * and places the reward image by type. Gold rewards show their amount with a smaller image at 0.7
 * scale; decorate skins and all other types hide the amount and use full scale at different
 * heights.
 */
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

public class UI_InterfaceCell_LuckyWheel : MonoBehaviour
{
    private SRewardData _data;
    private Image _reward;

    private Image _bg;
    private Color _oldCol;

    private Text _value;

    private GameObject _shadow;

    /// <summary>
    /// The background color is captured only on the first Init, so repeated Inits keep the color
    /// seen the first time rather than any color set since.
    /// </summary>
    private bool _isFirtstInit = true;

    public void Init(SRewardData data)
    {
        _data = data;

        _reward = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "reward");
        _value = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t");
        _bg = GetComponent<Image>();

        _shadow = UnityHelper.FindTheChildNode(gameObject, "shadow").gameObject;

        if (_isFirtstInit)
        {
            _oldCol = _bg.color;
            _isFirtstInit = false;
        }

        Refresh();
    }

    public void Refresh()
    {
        _reward.overrideSprite = _data._rewardSprite;
        _shadow.SetActive(_data._isCashing);

        switch (_data._rewardType)
        {
            case ERewardType.Gold:
                _value.text = _data._rewardValue.ToString();
                _value.gameObject.SetActive(true);

                _reward.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                _reward.transform.localPosition = new Vector3(0f, -160f, 0);
                break;

            case ERewardType.SkinDecorate:
                _value.gameObject.SetActive(false);
                _reward.transform.localScale = Vector3.one;
                _reward.transform.localPosition = new Vector3(0f, -220f, 0);
                break;

            default:
                _value.gameObject.SetActive(false);
                _reward.transform.localScale = Vector3.one;
                _reward.transform.localPosition = new Vector3(0f, -200f, 0);
                break;
        }
    }
}
