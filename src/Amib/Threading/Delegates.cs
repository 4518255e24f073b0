namespace Amib.Threading
{
	using System;

	#region Delegates

	#region No Parameters

	/// <summary>
	/// A delegate that represents a method to run
	/// </summary>
	public delegate void Action();

	#endregion

	#region 2 Parameters

	/// <summary>
	/// A delegate that represents a method to run
	/// </summary>
	public delegate void Action<T1, T2>(T1 arg1, T2 arg2);

	#endregion

	#region 3 Parameters

	/// <summary>
	/// A delegate that represents a method to run
	/// </summary>
	public delegate void Action<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

	#endregion

	#endregion
}
