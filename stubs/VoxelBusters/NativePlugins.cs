// Stand-in for the native-plugins asset (NPBinding, VoxelBusters.NativePlugins, VoxelBusters.Utility):
// dialogs, the share sheet and the rate dialog are printed; the demo types compile and do nothing.
using System;
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// Prints dialogs, the share sheet and the rate message to the console instead of showing them;
/// ShowView reports CLOSED at once, and AskForReviewNow prints nothing when a set Delegate
/// declines. Leaderboard, GUIScrollView and the demo menus have empty bodies.
/// </summary>
public static class NPBinding
{
    public static class UI
    {
        public static void ShowAlertDialogWithSingleButton(string title, string message, string button) =>
            Console.WriteLine("[dialog] " + title + "\n" + message + "\n[" + button + "]");

        // Places an iPad's popover; nothing to place here.
        public static void SetPopoverPointAtLastTouchPosition()
        {
        }
    }

    public static class Sharing
    {
        public static void ShowView(ShareSheet sheet, Action<eShareResult> onCompletion)
        {
            Console.WriteLine("[share] " + sheet.Text + (sheet.image == null ? "" : " [image " + sheet.image.name + "]"));
            onCompletion(eShareResult.CLOSED);
        }
    }

    public static class Utility
    {
        public static class RateMyApp
        {
            public static IRateMyAppDelegate Delegate;

            public static void AskForReviewNow()
            {
                if (Delegate != null && !Delegate.CanShowRateMyAppDialog())
                    return;
                Delegate?.OnBeforeShowingRateMyAppDialog();
                Console.WriteLine("[rate] " + NPSettings.Utility.RateMyApp.Message);
            }
        }
    }
}

namespace VoxelBusters.NativePlugins
{
    public interface IRateMyAppDelegate
    {
        bool CanShowRateMyAppDialog();
        void OnBeforeShowingRateMyAppDialog();
    }

    public static class NPSettings
    {
        public static class Utility
        {
            public static class RateMyApp
            {
                public static string Message;
            }
        }
    }

    public class ShareSheet
    {
        internal Texture2D image;

        public string Text;

        public void AttachImage(Texture2D texture)
        {
            image = texture;
        }
    }

    public enum eShareResult
    {
        CLOSED,
    }

    public class AddressBookContact
    {
    }

    public enum eLeaderboardTimeScope
    {
        ALL_TIME,
    }

    public class Leaderboard
    {
    }

    [Flags]
    public enum NotificationType
    {
        NONE = 0,
    }
}

namespace VoxelBusters.NativePlugins.Demo
{
    public class NPDisabledFeatureDemo : VoxelBusters.Utility.UnityGUI.MENU.DemoMenu
    {
    }
}

namespace VoxelBusters.Utility
{
    public class GUIScrollView
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMaskFieldAttribute : Attribute
    {
        public EnumMaskFieldAttribute(Type type)
        {
        }
    }
}

namespace VoxelBusters.Utility.UnityGUI.MENU
{
    public class DemoMenu : MonoBehaviour
    {
    }
}
