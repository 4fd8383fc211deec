/*
 * Adds no members to its base class NPDisabledFeatureDemo.
 */
using UnityEngine;
using VoxelBusters.Utility.UnityGUI.MENU;

namespace VoxelBusters.NativePlugins.Demo
{
    public class NetworkConnectivityDemo : NPDisabledFeatureDemo 
	{
    }
}
