/*
 * Lets any GameObject report clicks through a single onClick delegate. Get reuses an existing
 * listener, so each object holds at most one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SUIFW
{
    /// <summary>
    /// 点击监听：挂在任意节点上，点击时回调该节点
    /// </summary>
    public class EventTriggerListener : EventTrigger
    {
        public delegate void VoidDelegate(GameObject go);
        public VoidDelegate onClick;

        public static EventTriggerListener Get(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }
            return listener;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // A click is ignored when a Selectable on the same object is not interactable, so
            // disabled buttons do not fire onClick.
            Selectable selectable = GetComponent<Selectable>();
            if (selectable != null && !selectable.interactable)
            {
                return;
            }
            if (onClick != null)
            {
                onClick(gameObject);
            }
        }
    }
}
