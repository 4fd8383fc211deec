/*
 * Registers itself in Awake as the RateMyApp delegate, always allows the rating dialog, and
 * replaces its message just before it is shown.
 */
using UnityEngine;

public class RateMyAppAdvanced : MonoBehaviour, VoxelBusters.NativePlugins.IRateMyAppDelegate
{
	#region Monobehaviour methods

	void  Awake ()
	{
        // Assign delegate
        NPBinding.Utility.RateMyApp.Delegate = this;
	}

    #endregion

    #region IRateMyAppDelegate implementation

    public bool CanShowRateMyAppDialog()
    {
        return true;
    }

    public void OnBeforeShowingRateMyAppDialog()
    {
        // Localise request message
        VoxelBusters.NativePlugins.NPSettings.Utility.RateMyApp.Message = "My own localised message";
    }

    #endregion
}
