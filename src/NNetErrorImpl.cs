/// <summary>
/// Every nonzero code, -4 included, goes to Lua's Game.OnNetError and counts as handled; code 0
/// returns false for the caller.
/// </summary>
public class NNetErrorImpl : IHandleNetError
{
	#region IHandleNetError implementation

	public bool HandleNetError (int code, string name, NRpcParams results)
	{
		bool handled = false;
		//通讯失败
		if (!handled && code == -4)
		{
		}
		//错误码
		if (!handled && code != 0)
		{
			Util.CallMethod("Game","OnNetError", code);
			handled = true;
		}
		return handled;
	}

	#endregion
	private void Rework(){
		AppFacade.Instance.GetManager<KpNetworkManager>("KpNetworkManager").ReworkSendMessage();
	}
}
