/*
 * Starts the game and checks the managers and the Lua binding: Util.CallMethod must reach Lua
 * tables and wrapped C# types, LangUtils swaps a label for its key's text, and the net error
 * handler reports only non-zero codes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartUpMakesTheManagersAndBindsLua()
    {
        Helpers.StartGame();
        var network = AppFacade.Instance.GetManager<KpNetworkManager>("KpNetworkManager");
        Assert.NotNull(AppFacade.Instance.GetManager<LuaManager>("LuaManager"));
        Assert.IsType<NNetErrorImpl>(network.HandleError);
        // An unknown manager name gives null rather than throwing.
        Assert.Null(AppFacade.Instance.GetManager<LuaManager>("NoSuchManager"));

        Assert.Equal(new object[] { "OK" }, Util.CallMethod("Game", "GetLangValue", "ok"));
        // A missing Lua function gives null, while one that returns nothing gives an empty array.
        Assert.Null(Util.CallMethod("Game", "NoSuchFunction"));
        Assert.Empty(Util.CallMethod("KpNetworkManager", "Init", network));
        Assert.Contains("TapDB.onResume()", Helpers.Log(() => Util.CallMethod("TapDB", "onResume")));
        var claw = new GameObject("claw").AddComponent<ClawDragHelper>();
        // A wrapped component's Lua __tostring must give the same text as its ToString.
        Assert.Equal(new object[] { claw.ToString() }, Util.CallMethod("ClawDragHelper", "__tostring", claw));
        var link = new GameObject("link").AddComponent<LinkImageText>();
        Assert.Empty(Util.CallMethod("LinkImageText", "SetVerticesDirty", link));
    }

    [Fact]
    public void LangUtilsShowsTheTextOfItsKey()
    {
        Helpers.StartGame();
        var known = new GameObject("known");
        known.AddComponent<Text>().text = "label";
        known.AddComponent<LangUtils>().KeyName = "cancel";
        var unknown = new GameObject("unknown");
        unknown.AddComponent<Text>().text = "label";
        unknown.AddComponent<LangUtils>().KeyName = "no_such_key";
        // One frame is needed before LangUtils replaces the text; an unknown key leaves the label
        // as it was.
        Helpers.Frames(1);
        Assert.Equal("Cancel", known.GetComponent<Text>().text);
        Assert.Equal("label", unknown.GetComponent<Text>().text);
    }

    [Fact]
    public void NetErrorHandlerReportsOnlyNonZeroCodes()
    {
        Helpers.StartGame();
        var handler = new NNetErrorImpl();
        bool handled = true;
        // Code 0 logs nothing and returns false; a non-zero code is logged through Game.OnNetError
        // and returns true.
        Assert.Equal("", Helpers.Log(() => handled = handler.HandleNetError(0, "Ok", new NRpcParams())));
        Assert.False(handled);
        Assert.Contains("Game.OnNetError: 7", Helpers.Log(() => handled = handler.HandleNetError(7, "Bad", new NRpcParams())));
        Assert.True(handled);
    }

    [Fact]
    public void TestObjectClassGivesItsFields()
    {
        Assert.Equal("name=a value1=2 = value2=1.5", new TestObjectClass("a", 2, 1.5f).ToString());
    }
}
