public class NNetErrorImpl : IHandleNetError
{
	#region IHandleNetError implementation

	public bool HandleNetError (int code, string name, NRpcParams results)
	{
		bool tag = false;
		//通讯失败
		if (!tag && code == -4)
		{
		}
		//错误码
		if (!tag && code != 0)
		{
			Util.CallMethod("Game","OnNetError", code);
			tag = true;
		}
		return tag;
	}

	#endregion
	private void Rework(){
		AppFacade.Instance.GetManager<KpNetworkManager>("KpNetworkManager").ReworkSendMessage();
	}
}
