// Stand-in for the Unity engine's UI package (UnityEngine.UI) and its Canvas and CanvasGroup: the
// components' state and events, without drawing.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        float _alpha = 1f;
        public float alpha { get => _alpha; set => _alpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<Vector3> verts = new List<Vector3>();
        public void Clear() => verts.Clear();
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        Color _color = Color.white;
        Material _material;
        public virtual Color color { get => _color; set { _color = value; SetVerticesDirty(); } }
        public virtual Material material { get => _material; set { _material = value; SetMaterialDirty(); } }
        /// <summary>
        /// Both dirty marks have empty bodies here. In Unity they register the graphic for a mesh
        /// or material rebuild before rendering, so in this stub setting color, sprite, texture or
        /// text has no further effect.
        /// </summary>
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        /// <summary>
        /// Unity's Graphic fills the helper with a coloured quad covering its RectTransform's rect.
        /// This stub only clears it.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        Sprite _sprite;
        float _fill = 1f;
        public Sprite sprite { get => _sprite; set { _sprite = value; SetVerticesDirty(); } }
        public float fillAmount { get => _fill; set { _fill = Mathf.Clamp01(value); SetVerticesDirty(); } }
    }

    public class RawImage : MaskableGraphic
    {
        Texture _texture;
        public Texture texture { get => _texture; set { _texture = value; SetMaterialDirty(); } }
    }

    public class Text : MaskableGraphic
    {
        string _text = "";
        public virtual string text { get => _text; set { _text = value ?? ""; SetVerticesDirty(); } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>Interactable, and no enabled CanvasGroup above says otherwise.</summary>
        public bool IsInteractable()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        float _value;
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float value { get => _value; set { var v = Mathf.Clamp01(value); if (v != _value) { _value = v; onValueChanged.Invoke(v); } } }
    }

    public class ScrollRect : MonoBehaviour { }

    public class InputField : Selectable
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public bool readOnly { get; set; }
    }
}
