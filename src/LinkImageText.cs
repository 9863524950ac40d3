using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A Text with inline sprites and clickable links. In its text, &lt;quad name=NAME size=N width=W /&gt;
/// shows the sprite that funLoadSprite(NAME) gives, in a child Image at the tag's place, and
/// &lt;a href=TARGET&gt;label&lt;/a&gt; shows the label; a click on the label invokes onHrefClick with TARGET.
/// </summary>
public class LinkImageText : Text, IPointerClickHandler
{
    private static readonly Regex s_QuadRegex = new Regex(@"<quad name=(.+?) size=(\d*\.?\d+) width=(\d*\.?\d+) />");
    private static readonly Regex s_HrefRegex = new Regex(@"<a href=([^>\n\s]+)>(.*?)</a>");

    /// <summary>
    /// One sprite loader shared by every instance.
    /// </summary>
    public static Func<string, Sprite> funLoadSprite;

    [Serializable]
    public class HrefClickEvent : UnityEvent<string> { }

    public HrefClickEvent onHrefClick = new HrefClickEvent();

    private class HrefInfo
    {
        public int startIndex;
        public int endIndex;
        public string name;
        public Rect box;
    }

    /// <summary>
    /// The text as shown: each quad tag becomes one space, whose vertices give the image's place.
    /// </summary>
    private string _outputText = string.Empty;
    private readonly List<int> _quadIndexes = new List<int>();
    private readonly List<Image> _images = new List<Image>();
    private readonly List<HrefInfo> _hrefInfos = new List<HrefInfo>();

    public override void SetVerticesDirty()
    {
        ParseText();
        base.SetVerticesDirty();
    }

    /// <summary>
    /// Reads the markup: fills _outputText, the quads' character indexes with their images, and the
    /// links' character ranges.
    /// </summary>
    private void ParseText()
    {
        _quadIndexes.Clear();
        _hrefInfos.Clear();
        var builder = new StringBuilder();
        int quadCount = 0;
        int textIndex = 0;
        foreach (Match match in s_QuadRegex.Matches(m_Text))
        {
            AppendLinks(builder, m_Text.Substring(textIndex, match.Index - textIndex));
            _quadIndexes.Add(builder.Length);
            builder.Append(' ');

            if (_images.Count <= quadCount)
            {
                var go = new GameObject("quad" + quadCount);
                go.transform.SetParent(transform);
                _images.Add(go.AddComponent<Image>());
            }
            Image image = _images[quadCount++];
            float size = float.Parse(match.Groups[2].Value);
            image.sprite = funLoadSprite != null ? funLoadSprite(match.Groups[1].Value) : null;
            image.rectTransform.sizeDelta = new Vector2(size * float.Parse(match.Groups[3].Value), size);
            textIndex = match.Index + match.Length;
        }
        AppendLinks(builder, m_Text.Substring(textIndex));
        for (int i = quadCount; i < _images.Count; i++)
        {
            _images[i].sprite = null;
        }
        _outputText = builder.ToString();
    }

    private void AppendLinks(StringBuilder builder, string text)
    {
        int textIndex = 0;
        foreach (Match match in s_HrefRegex.Matches(text))
        {
            builder.Append(text, textIndex, match.Index - textIndex);
            var hrefInfo = new HrefInfo
            {
                startIndex = builder.Length,
                endIndex = builder.Length + match.Groups[2].Length,
                name = match.Groups[1].Value
            };
            _hrefInfos.Add(hrefInfo);
            builder.Append(match.Groups[2].Value);
            textIndex = match.Index + match.Length;
        }
        builder.Append(text, textIndex, text.Length - textIndex);
    }

    /// <summary>
    /// Lays out the shown text, then places each quad's image at its vertices and takes each link's
    /// box from its characters' vertices.
    /// </summary>
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        string origText = m_Text;
        m_Text = _outputText;
        base.OnPopulateMesh(toFill);
        m_Text = origText;

        UIVertex vert = new UIVertex();
        for (int i = 0; i < _quadIndexes.Count; i++)
        {
            // The bottom left corner of the quad's character.
            toFill.PopulateUIVertex(ref vert, _quadIndexes[i] * 4 + 3);
            _images[i].rectTransform.anchoredPosition = vert.position;
        }

        foreach (var hrefInfo in _hrefInfos)
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            for (int i = hrefInfo.startIndex * 4; i < hrefInfo.endIndex * 4; i++)
            {
                toFill.PopulateUIVertex(ref vert, i);
                minX = Math.Min(minX, vert.position.x);
                minY = Math.Min(minY, vert.position.y);
                maxX = Math.Max(maxX, vert.position.x);
                maxY = Math.Max(maxY, vert.position.y);
            }
            hrefInfo.box = new Rect(minX, minY, maxX - minX, maxY - minY);
        }
    }

    /// <summary>
    /// Invokes onHrefClick with the target of the link whose box holds the click; a click elsewhere
    /// invokes nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        Vector2 lp;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out lp);

        foreach (var hrefInfo in _hrefInfos)
        {
            if (hrefInfo.box.Contains(lp))
            {
                onHrefClick.Invoke(hrefInfo.name);
                return;
            }
        }
    }
}
