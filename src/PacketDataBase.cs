using System;

public abstract class PacketDataBase
{


	/// <summary>
	/// 回應封包成功時要執行的動作函示
	/// </summary>
	public event Action ResponseAction;
	/// <summary>
	/// Gets the error code; the no-argument overload passes int.MinValue.
	/// </summary>
	public event Action<int> ErrorResAction;
	protected PacketDataBase ()
	{
	}

	/// <summary>
	/// 不背封包處理，則直接執行 ResponseAction
	/// </summary>
	public void ExcuteResponseAction ()
	{
		if (ResponseAction != null)
		{
			// Does nothing if nothing has subscribed, like
			// ExcuteErrorResAction.
			ResponseAction ();
			// Clearing after the call makes each subscription run at most once.
			ResponseAction = null;
		}
	}
	/// <summary>
	/// 封包解密過後，若有回應碼，則執行 ErrorResAction
	/// </summary>
	/// <param name="iErrorCode">I error code.</param>
	public void ExcuteErrorResAction (int iErrorCode)
	{
		if (ErrorResAction != null) 
		{
			ErrorResAction (iErrorCode);
			ErrorResAction = null;
		}
	}
	/// <summary>
	/// 遇到錯誤，則直接執行 ErrorResAction
	/// </summary>
	public void ExcuteErrorResAction ()
	{
		// int.MinValue marks a failure that came with no response code.
		ExcuteErrorResAction (int.MinValue);
	}
	
}

/// <summary>
/// Creates a fresh T for each instance; the Packet getter always returns that same object.
/// </summary>
public abstract class PacketDataBase<T> : PacketDataBase where T:new()
{
	T m_Packet;

	protected PacketDataBase() : base()
	{	
		m_Packet = new T ();
	}

	public T Packet
	{
		get
		{
			return m_Packet;
		}
	}
}
