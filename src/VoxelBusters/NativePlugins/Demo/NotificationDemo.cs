/*
 * Demo subclass of NPDisabledFeatureDemo holding notification types picked as a flag mask in the
 * inspector and an empty list of scheduled notification IDs.
 */
using UnityEngine;
using System.Collections;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
    public class NotificationDemo : NPDisabledFeatureDemo 
	{
        #region Properties

        [SerializeField]
		[EnumMaskField(typeof(NotificationType))]
		private NotificationType						m_notificationType;

		private ArrayList							    m_scheduledNotificationIDList		= new ArrayList();

        #endregion
    }
}
