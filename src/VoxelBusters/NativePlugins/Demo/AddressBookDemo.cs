/*
 * Demo subclass of NPDisabledFeatureDemo that only declares private state for a contact list:
 * contacts, pictures, a scroll view, 150-unit rows and a 50-contact cap.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
    public class AddressBookDemo : NPDisabledFeatureDemo 
	{
		#region Private properties
        
        private float						m_eachColumnWidth;
		
		private float 						m_eachRowHeight						= 150f;

		private AddressBookContact[]		m_contactsInfo;

        private Texture[]                   m_contactPictures;

        private int 						m_maxContactsToRender				= 50;

        private GUIScrollView 				m_contactsScrollView;
		#endregion
	}
}
