using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LinkImageTextTests
{
    static List<string> Clicks(LinkImageText link, params float[] xs)
    {
        var clicks = new List<string>();
        link.onHrefClick.AddListener(clicks.Add);
        foreach (float x in xs)
            link.OnPointerClick(new PointerEventData { position = new Vector2(x, 5) });
        return clicks;
    }

    [Fact]
    public void LinksAnswerClicksAndQuadsShowSprites()
    {
        EngineLoop.Clear();
        var sprites = new Dictionary<string, Sprite> { ["star"] = new Sprite() };
        LinkImageText.funLoadSprite = name => sprites[name];
        var link = new GameObject("link").AddComponent<LinkImageText>();
        link.fontSize = 10;
        // Shown as "ab" + space + quad + "cd e", each character 10 wide: the quad at x 30, e at 70.
        link.text = "<a href=one>ab</a> <quad name=star size=20 width=1.5 />cd <a href=two>e</a>";
        Assert.Equal(new[] { "one", "two", "one" }, Clicks(link, 5, 75, 19));
        Assert.Empty(Clicks(link, 25, 45, 65));
        Image image = link.GetComponentInChildren<Image>();
        Assert.Same(sprites["star"], image.sprite);
        Assert.Equal(new Vector2(30, 0), image.rectTransform.anchoredPosition);
        Assert.Equal(new Vector2(30, 20), image.rectTransform.sizeDelta);

        link.text = "xy<a href=three>z</a>";
        Assert.Equal(new[] { "three" }, Clicks(link, 5, 25, 65));
        Assert.Null(image.sprite);
    }

    [Fact]
    public void LinkImageTextWrapServesLua()
    {
        EngineLoop.Clear();
        using LuaState lua = Helpers.BoundLua();
        var link = new GameObject("link").AddComponent<LinkImageText>();
        link.fontSize = 10;
        var clicks = new List<string>();
        var onClick = new LinkImageText.HrefClickEvent();
        onClick.AddListener(clicks.Add);
        var sprite = new Sprite();
        link.text = "<quad name=flag size=10 width=1 /><a href=go>ab</a>";
        var results = ((LuaFunction)lua.DoString(@"return function(link, onClick, click, sprite)
            local loader = function(name) loaded = name return sprite end
            LinkImageText.funLoadSprite = loader
            link:SetVerticesDirty()
            local before = link.onHrefClick
            link.onHrefClick = onClick
            link:OnPointerClick(click)
            local ok, err = pcall(link.OnPointerClick, link)
            return loaded, LinkImageText.funLoadSprite == loader, before ~= nil, link.onHrefClick == onClick, ok, err
        end")[0]).Call(link, onClick, new PointerEventData { position = new Vector2(15, 5) }, sprite);

        Assert.Equal(new object[] { "flag", true, true, true, false }, results[..5]);
        Assert.Contains("no overload for method takes '1' arguments", (string)results[5]);
        Assert.Same(sprite, link.GetComponentInChildren<Image>().sprite);
        Assert.Same(onClick, link.onHrefClick);
        Assert.Equal(new[] { "go" }, clicks);
    }
}
