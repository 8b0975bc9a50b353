// Stand-in for the Unity engine's UI, events and event system (Unity can't be had here): texts,
// images, buttons and toggles hold their values and call their listeners; the rest are the
// declarations that UniRx's bridge names.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Declares UnityEngine's event, pointer-event and UI types. Each UnityEvent keeps its
    /// listeners in a list and calls them in order on Invoke, and a Toggle invokes onValueChanged
    /// whenever isOn changes.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();
        internal UnityEventBase Copy()
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.listeners = new List<Delegate>(listeners);
            return e;
        }
        protected void Add(Delegate d) => listeners.Add(d);
        protected void Remove(Delegate d) => listeners.Remove(d);
        protected void Call(params object[] args) { foreach (var d in listeners.ToArray()) d.DynamicInvoke(args); }
    }
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Call();
    }
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Call(arg0);
    }
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
    }
    public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
    }
    public abstract class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => Remove(call);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public class AxisEventData : BaseEventData { }
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// These six methods have empty bodies and store nothing, so the actions never run. Unity
        /// instead calls them when the graphic's layout, material or vertices are marked dirty.
        /// </summary>
        public void RegisterDirtyLayoutCallback(UnityAction action) { }
        public void UnregisterDirtyLayoutCallback(UnityAction action) { }
        public void RegisterDirtyMaterialCallback(UnityAction action) { }
        public void UnregisterDirtyMaterialCallback(UnityAction action) { }
        public void RegisterDirtyVerticesCallback(UnityAction action) { }
        public void UnregisterDirtyVerticesCallback(UnityAction action) { }
    }
    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize = 14;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        public bool isOn
        {
            get { return _isOn; }
            set { if (_isOn != value) onValueChanged.Invoke(_isOn = value); }
        }
    }
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// This is a plain field, so setting it neither clamps it nor invokes onValueChanged.
        /// Unity's Slider setter clamps to the range and invokes the event on a change.
        /// </summary>
        public float value;
    }
    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float value;
    }
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        /// <summary>
        /// This is also a plain field, so assigning it does not invoke onValueChanged, as Unity's
        /// InputField.text setter does.
        /// </summary>
        public string text;
    }
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Transform content;
        public Vector2 normalizedPosition;
    }
    public class Shadow : UIBehaviour
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }
    public class Outline : Shadow { }
}
