using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaTests
{
    [Fact]
    public void ClawDragHelperWrapReachesTheHelperFromLua()
    {
        EngineLoop.Clear();
        using LuaState lua = Helpers.BoundLua();
        var claw = new GameObject("claw").AddComponent<ClawDragHelper>();
        var other = new GameObject("other").AddComponent<ClawDragHelper>();
        var sprite = new Sprite();
        var results = ((LuaFunction)lua.DoString(@"return function(claw, other, sprite)
            claw:Init(1, 2, 0.25, 3, 4, 0.75)
            local init = {claw._startPosition.x, claw._startPosition.y, claw._startYAnchor, claw._endPosition.x, claw._endPosition.y, claw._endYAnchor}
            claw._startYAnchor, claw._endYAnchor = 0.5, 1.5
            claw._startPosition, claw._endPosition = {x = 5, y = 6}, {x = 7, y = 8}
            claw.clawUpSprite, claw.clawDownSprite = sprite, sprite
            local countOk, countErr = pcall(claw.Init, claw, 1)
            local typeOk, typeErr = pcall(claw.Init, claw, 1, 2, 'x', 4, 5, 6)
            local fieldOk, fieldErr = pcall(function() claw.noSuchField = 1 end)
            return table.concat(init, ' '), claw._startYAnchor + claw._endYAnchor, claw._startPosition.y + claw._endPosition.x,
                claw.clawUpSprite == sprite, claw.clawDownSprite == sprite, claw == claw, claw == other, tostring(claw),
                countOk, countErr, typeOk, typeErr, fieldOk, fieldErr
        end")[0]).Call(claw, other, sprite);

        Assert.Equal(new object[] { "1.0 2.0 0.25 3.0 4.0 0.75", 2.0, 13.0, true, true, true, false, "claw (ClawDragHelper)" }, results[..8]);
        Assert.Equal(1.5f, claw._endYAnchor);
        Assert.Equal(new Vector2(5, 6), claw._startPosition);
        Assert.Equal(new Vector2(7, 8), claw._endPosition);
        Assert.Same(sprite, claw.clawDownSprite);
        Assert.Equal(false, results[8]);
        Assert.Contains("no overload for method takes '2' arguments", (string)results[9]);
        Assert.Equal(false, results[10]);
        Assert.Contains("bad argument #4 (number expected, got string)", (string)results[11]);
        Assert.Equal(false, results[12]);
        Assert.Contains("noSuchField does not exist", (string)results[13]);
    }

    [Fact]
    public void LuaFunctionCallGivesResultsAndErrors()
    {
        using var lua = new LuaState();
        lua.DoString("function add(a, b) return a + b, 'sum' end function fail(m) error(m) end");
        Assert.Equal(new object[] { 5.0, "sum" }, lua.GetFunction("add").Call(2, 3));
        var e = Assert.Throws<LuaException>(() => lua.GetFunction("fail").Call("broken"));
        Assert.Contains("broken", e.Message);
        Assert.Null(lua.GetFunction("add.nothing"));
    }
}
