/*
 * Demo subclass of NPDisabledFeatureDemo with only an inspector flag mask of notification types.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
    public class RemoteNotificationTest : NPDisabledFeatureDemo 
	{
		#region Properties

		[SerializeField]
		[EnumMaskField(typeof(NotificationType))]
		private NotificationType		            m_notificationType;

		#endregion
	}
}
