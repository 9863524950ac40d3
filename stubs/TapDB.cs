// Stand-in for the TapDB analytics SDK, which no registry serves and whose service can't be reached here:
// each call reports itself and its arguments through Debug.Log and does nothing else.
using UnityEngine;

public enum TGTUserType
{
    TGTTypeAnonymous = 0,
    TGTTypeRegistered = 1,
}

public enum TGTUserSex
{
    TGTSexMale = 0,
    TGTSexFemale = 1,
    TGTSexUnknown = 2,
}

public class TapDB
{
    static void Report(string call, params object[] args)
    {
        Debug.Log("TapDB." + call + "(" + string.Join(", ", args) + ")");
    }

    public static void onStart(string appId, string channel, string version, bool isOpen)
    {
        Report("onStart", appId, channel, version, isOpen);
    }

    public static void onResume()
    {
        Report("onResume");
    }

    public static void onStop()
    {
        Report("onStop");
    }

    public static void setAcrossUser(string userId, string openId)
    {
        Report("setAcrossUser", userId, openId);
    }

    public static void setUser(string userId, TGTUserType userType, TGTUserSex userSex, int userAge, string userName)
    {
        Report("setUser", userId, userType, userSex, userAge, userName);
    }

    public static void setLevel(int level)
    {
        Report("setLevel", level);
    }

    public static void setServer(string server)
    {
        Report("setServer", server);
    }

    public static void onChargeRequest(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment)
    {
        Report("onChargeRequest", orderId, product, amount, currencyType, virtualCurrencyAmount, payment);
    }

    public static void onChargeSuccess(string orderId)
    {
        Report("onChargeSuccess", orderId);
    }

    public static void onChargeFail(string orderId, string reason)
    {
        Report("onChargeFail", orderId, reason);
    }

    public static void onChargeOnlySuccess(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment)
    {
        Report("onChargeOnlySuccess", orderId, product, amount, currencyType, virtualCurrencyAmount, payment);
    }
}
