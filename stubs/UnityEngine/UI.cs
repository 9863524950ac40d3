// Stand-in for the Unity engine (UnityEngine.UI): graphics that build their mesh at once, a text that lays
// one quad per character on one line, and an image. Unity's renderer is not rebuilt.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> m_Vertices = new List<UIVertex>();

        public int currentVertCount { get { return m_Vertices.Count; } }

        public void Clear()
        {
            m_Vertices.Clear();
        }

        public void AddVert(UIVertex v)
        {
            m_Vertices.Add(v);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = m_Vertices[i];
        }
    }

    public class Graphic : MonoBehaviour
    {
        readonly VertexHelper m_VertexHelper = new VertexHelper();

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        // Unity rebuilds before the next render; the stand-in rebuilds at once.
        public virtual void SetVerticesDirty()
        {
            m_VertexHelper.Clear();
            OnPopulateMesh(m_VertexHelper);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
        }
    }

    public class Text : Graphic
    {
        protected string m_Text = string.Empty;

        public int fontSize { get; set; } = 14;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                    return;
                m_Text = value;
                SetVerticesDirty();
            }
        }

        // The stand-in's whole layout: character i covers x from i * fontSize to (i + 1) * fontSize and y
        // from 0 to fontSize, as four vertices from the top left clockwise.
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            for (int i = 0; i < m_Text.Length; i++)
            {
                float left = i * fontSize, right = left + fontSize;
                toFill.AddVert(new UIVertex { position = new Vector3(left, fontSize, 0) });
                toFill.AddVert(new UIVertex { position = new Vector3(right, fontSize, 0) });
                toFill.AddVert(new UIVertex { position = new Vector3(right, 0, 0) });
                toFill.AddVert(new UIVertex { position = new Vector3(left, 0, 0) });
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
