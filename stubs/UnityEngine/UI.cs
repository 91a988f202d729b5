// Stand-in for Unity's uGUI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): plain holders of
// the values the game sets, CrossFadeAlpha fading for real, and the click path the console device uses.
// No drawing and no layout arithmetic.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Components here only hold values, except that Graphic.CrossFadeAlpha fades over frames
    /// through a coroutine and Button.Press runs onClick. Unlike uGUI, CrossFadeAlpha changes
    /// Graphic.color itself, where Unity fades the canvas renderer's alpha and leaves color
    /// unchanged.
    /// </summary>
    public class Canvas : Behaviour, UI.IRectComponent
    {
        public RenderMode renderMode;
        public int sortingOrder;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        /// <summary>Calls every listener; an exception is logged and the rest go on, as in Unity.</summary>
        public void Invoke()
        {
            foreach (var l in listeners.ToArray())
            {
                try { l(); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class EventSystem : UIBehaviour { }
    public class BaseInputModule : UIBehaviour { }
    public class TouchInputModule : BaseInputModule { }
    public class StandaloneInputModule : BaseInputModule { }
    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;
    using UnityEngine.Events;

    /// <summary>Components that give their object a RectTransform.</summary>
    internal interface IRectComponent { }

    public class Graphic : UIBehaviour, IRectComponent
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>Fades the colour's alpha to the value over the duration (game time unless ignoreTimeScale).</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            StopCoroutine("CrossFade");
            if (duration <= 0) { color.a = alpha; return; }
            StartCoroutine(CrossFade(alpha, duration, ignoreTimeScale), "CrossFade");
        }
        IEnumerator CrossFade(float alpha, float duration, bool ignoreTimeScale)
        {
            float from = color.a, t = 0;
            while (t < duration)
            {
                yield return null;
                t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                color.a = Mathf.Lerp(from, alpha, t / duration);
            }
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
    }

    public class Font : Object { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public Font font;
        public TextAnchor alignment;
        public FontStyle fontStyle;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f };
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public bool interactable = true;
        public Transition transition = Transition.ColorTint;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public bool IsInteractable() { return interactable && enabled; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override void CloneFixup() { base.CloneFixup(); onClick = new ButtonClickedEvent(); }

        /// <summary>A click: the listeners run only while the button is enabled, interactable and active.</summary>
        public bool Press()
        {
            if (!IsInteractable() || !isActiveAndEnabled) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Scrollbar : Selectable, IRectComponent
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        public Direction direction;
        /// <summary>
        /// These are plain fields with no clamping, where Unity keeps both value and size within 0
        /// to 1.
        /// </summary>
        public float value, size;
    }

    public class ScrollRect : UIBehaviour, IRectComponent
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true;
        public Scrollbar horizontalScrollbar, verticalScrollbar;
        public float elasticity = 0.1f;
    }

    public class Mask : UIBehaviour, IRectComponent { public bool showMaskGraphic = true; }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
    }
    public class Outline : Shadow { }

    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth = -1, preferredHeight = -1;
    }

    public class LayoutGroup : UIBehaviour, IRectComponent
    {
    }
    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }

    public class GraphicRaycaster : UIBehaviour { }
}
