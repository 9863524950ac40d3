/*
 * Checks the TapDB bridge from both sides. AcrossTapDbManager must report the application's start,
 * pause, resume and quit. The Lua wrap must pass arguments through, converting them on the way,
 * and reject calls with the wrong count or types.
 */
using LuaInterface;
using UnityEngine;
using Xunit;

public class TapDBTests
{
    [Fact]
    public void AcrossTapDbManagerReportsTheApplicationsLife()
    {
        // Clearing the loop ensures only this manager receives the frame, pause and quit events
        // below.
        EngineLoop.Clear();
        new GameObject("tapdb").AddComponent<AcrossTapDbManager>();
        // The first frame reports onStart; pausing reports onStop, unpausing reports onResume, and
        // quitting reports onStop again.
        Assert.Contains("TapDB.onStart(YOUR_TAPDB_APP_ID, 1, v1.0, False)", Helpers.Log(() => Helpers.Frames(1)));
        Assert.Contains("TapDB.onStop()", Helpers.Log(() => EngineLoop.SendPause(true)));
        Assert.Contains("TapDB.onResume()", Helpers.Log(() => EngineLoop.SendPause(false)));
        Assert.Contains("TapDB.onStop()", Helpers.Log(EngineLoop.SendQuit));
    }

    [Fact]
    public void TapDBWrapPassesLuaArguments()
    {
        using LuaState lua = Helpers.BoundLua();
        object[] results = null;
        string log = Helpers.Log(() => results = lua.DoString(@"
            TapDB.onStart('app', 'channel', 'v2', true)
            TapDB.onResume()
            TapDB.onStop()
            TapDB.setAcrossUser('user', 'open')
            TapDB.setUser('user', 1, 2, 30.9, 'name')
            TapDB.setLevel(-3.9)
            TapDB.setServer('server')
            TapDB.onChargeRequest('order', 'product', 6.5, 'CNY', 60, 'pay')
            TapDB.onChargeSuccess('order')
            TapDB.onChargeFail('order', 'reason')
            TapDB.onChargeOnlySuccess('order', 'product', 1, 'CNY', 10, 'pay')
            local newOk, newErr = pcall(TapDB.New, 1)
            local countOk, countErr = pcall(TapDB.onStart, 'app')
            local typeOk = pcall(TapDB.onStart, 'a', 'b', 'c', 'd')
            return tostring(TapDB.New()), newOk, newErr, countOk, countErr, typeOk"));

        // Lua numbers are cut toward zero on the way in, so 30.9 becomes 30, -3.9 becomes -3 and
        // 6.5 becomes 6. The 1 and 2 given to setUser come out as enum names.
        Assert.Contains(@"TapDB.onStart(app, channel, v2, True)
TapDB.onResume()
TapDB.onStop()
TapDB.setAcrossUser(user, open)
TapDB.setUser(user, TGTTypeRegistered, TGTSexUnknown, 30, name)
TapDB.setLevel(-3)
TapDB.setServer(server)
TapDB.onChargeRequest(order, product, 6, CNY, 60, pay)
TapDB.onChargeSuccess(order)
TapDB.onChargeFail(order, reason)
TapDB.onChargeOnlySuccess(order, product, 1, CNY, 10, pay)", log.Replace("\r", ""));
        // Three calls must fail under pcall: New with an argument, onStart with a single argument,
        // and onStart with a string where True was passed before.
        Assert.Equal(new object[] { "TapDB", false }, results[..2]);
        Assert.Contains("invalid arguments to ctor method: TapDB.New", (string)results[2]);
        Assert.Equal(false, results[3]);
        Assert.Contains("no overload for method takes '1' arguments", (string)results[4]);
        Assert.Equal(false, results[5]);
    }
}
