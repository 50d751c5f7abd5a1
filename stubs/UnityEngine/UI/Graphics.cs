// Stand-in for UnityEngine.UI graphics (Unity's uGUI Graphic, Text, Image and mesh effects): values are kept readable, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        protected static Texture s_WhiteTexture;
        static Material s_DefaultGraphicMaterial;
        Material m_Material;

        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public virtual Texture mainTexture { get { return s_WhiteTexture; } }
        public virtual Material defaultMaterial { get { return s_DefaultGraphicMaterial ?? (s_DefaultGraphicMaterial = new Material(Shader.Find("UI/Default"))); } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }

        public CanvasRenderer canvasRenderer
        {
            get { CanvasRenderer r = GetComponent<CanvasRenderer>(); return r != null ? r : gameObject.AddComponent<CanvasRenderer>(); }
        }

        protected virtual void UpdateMaterial() { }
        public virtual void SetNativeSize() { }
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public virtual void Cull(Rect clipRect, bool validRect) { }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        TextGenerator m_Generator;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
        public TextGenerator cachedTextGenerator { get { return m_Generator ?? (m_Generator = new TextGenerator()); } }
        // No font is measured: a rough width of one font size per character.
        public virtual float preferredWidth { get { return m_Text.Length * fontSize; } }
    }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);

        // Appends a copy of verts[start..end) moved by (x, y) and tinted with color, as Unity's Shadow does.
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; ++i)
            {
                UIVertex vt = verts[i];
                verts.Add(vt);
                vt.position = new Vector3(vt.position.x + x, vt.position.y + y, vt.position.z);
                Color32 c = color;
                c.a = (byte)(c.a * verts[i].color.a / 255);
                vt.color = c;
                verts[i] = vt;
            }
        }

        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            ApplyShadowZeroAlloc(verts, color, start, end, x, y);
        }

        // No mesh is ever built here; the outline effects that derive from Shadow add their own copies.
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public class VertexHelper
    {
        readonly List<UIVertex> m_Stream = new List<UIVertex>();

        public void Clear() { m_Stream.Clear(); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(m_Stream); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { m_Stream.AddRange(verts); }
    }
}
