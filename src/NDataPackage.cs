/// <summary>
/// 数据包基层，处理数据储存
/// </summary>
public abstract class NDataPackage
{
	public delegate void NoParaDelegate();  //回调无参数函数

	/// <summary>
	/// 数据包包含数据解析完成事件
	/// </summary>
	public NoParaDelegate m_pDataComplete;

	/// <summary>
	/// 静态数据包数据解析完成事件
	/// </summary>
	public NoParaDelegate m_pStaticDataComplete;
	
	/// <summary>
	/// 数据包，默认为空
	/// </summary>
	protected object m_pData;

	/// <summary>
	/// 静态数据包
	/// </summary>
	protected object m_pStaticData;
	
	protected NDataPackage()
	{	
	}
	
	/// <summary>
	/// 虚析构函数
	/// </summary>
	~NDataPackage()
	{
		this.m_pDataComplete = null;
		this.m_pStaticData = null;
	}
	
	/// <summary>
	/// 设置数据包数据
	/// </summary>
	/// <param name="pData">数据包数据</param>
	public virtual void SetData(object pData)
	{
		this.m_pData = pData;
		
		if (this.m_pDataComplete != null)
		{
			this.m_pDataComplete();
			this.m_pDataComplete = null;
		}
	}
	
	/// <summary>
	/// 获取数据
	/// </summary>
	public object GetData(NoParaDelegate pDataComplete = null)
	{
		// With no data yet, the callback is kept and fires once from SetData; with data present it
		// is dropped and the data is returned at once.
		this.m_pDataComplete = pDataComplete;

		if (this.m_pData == null)
		{
			this.RequestData();
			
			return null;
		}
		
		this.m_pDataComplete = null;
		return this.m_pData;
	}
	/// <summary>
	/// 获取数据
	/// </summary>
	public void LoadData(Callback nextCallback)
	{
		if (this.m_pData == null)
		{
			this.m_pDataComplete = ()=>{
				nextCallback();
				this.m_pDataComplete = null;
			};
			this.RequestData();
		}
		else
		{
			nextCallback();
		}
	}
	
	/// <summary>
	/// 清理数据
	/// </summary>
	public virtual void ClearData()
	{
		this.m_pData = null;
		this.m_pDataComplete = null;
	}
	
	/// <summary>
	/// 从服务器请求数据
	/// </summary>
	protected virtual void RequestData()
	{
	}

	#region 静态数据包

	/// <summary>
	/// 设置静态数据
	/// </summary>
	/// <param name="pData">数据包数据</param>
	public void SetStaticData(object pData)
	{
		this.m_pStaticData = pData;
		
		// Unlike SetData, this callback is kept and fires again on every call.
		if (this.m_pStaticDataComplete != null)
		{
			this.m_pStaticDataComplete();
		}
	}
	
	/// <summary>
	/// 获取静态数据
	/// </summary>
	public object GetStaticData()
	{
		return this.m_pStaticData;
	}

	#endregion
}
