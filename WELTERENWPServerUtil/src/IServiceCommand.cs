/*
 * Declares the status values and the remote command contract that ServiceCommandClient calls
 * through a remoting proxy, with each command addressed by a routing id and a database number.
 */
using System;
namespace WELTEREN.WPServerUtil
	{
	#region Enum - eStatus
	/// <summary>
	/// Status
	/// </summary>
	public enum eStatus
		{
		Status_NoServer    = 0,
		Status_Running	   = 1,
		Status_Stopped	   = 2,
		Status_NoSql	   = 3
		};
	#endregion Enum - eStatus

	public interface IServiceCommand
		{
		#region Public Methods
		void ShutDown(int RoutingId, int nDbNum);

		void StartUp(int RoutingId, int nDbNum);

		void Update(int RoutingId, int nDbNum);

		void RunNow(int RoutingId, int nDbNum);

		/// <summary>
		/// The implementation fills strLastRun through the ref parameter alongside the returned
		/// status.
		/// </summary>
		eStatus GetStatus(int RoutingId, int nDbNum, ref string strLastRun);
		#endregion Public Methods
		}
	}
