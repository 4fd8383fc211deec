/*
 * Sends analytics events through FirebaseAnalytics.LogEvent, one fixed event name per public
 * method. Most events carry no data; rounds_played attaches roundsPlayed and close_store attaches
 * madePurchases as an int parameter. Both counters are static, so they belong to the type rather
 * than to the singleton instance. Each counter is read only at the moment its event is sent.
 */
using Firebase.Analytics;

/// <summary>
/// Sends the game's analytics events. The counters are kept for the whole session and sent with
/// their events.
/// </summary>
public class FirebaseConnector : SingletonComponent<FirebaseConnector>
{
    /// <summary>
    /// Neither counter is changed in this class, so each event reports whatever value callers have
    /// set by the time it is logged.
    /// </summary>
    public static int roundsPlayed;
    public static int madePurchases;

    public void LogRoundsPlayed()
    {
        FirebaseAnalytics.LogEvent("rounds_played", "rounds", roundsPlayed);
    }

    public void LogPlayedGameWithoutCharades()
    {
        FirebaseAnalytics.LogEvent("played_without_charades");
    }

    public void LogPlayedGameWithoutThreeInFive()
    {
        FirebaseAnalytics.LogEvent("played_without_three_in_five");
    }

    public void LogPlayedGameWithoutLotto()
    {
        FirebaseAnalytics.LogEvent("played_without_lotto");
    }

    public void LogPlayedGameWithoutWouldYouRather()
    {
        FirebaseAnalytics.LogEvent("played_without_would_you_rather");
    }

    public void LogPlayedGameWithoutDrinkIf()
    {
        FirebaseAnalytics.LogEvent("played_without_drink_if");
    }

    public void LogPlayedGameWithoutHumdinger()
    {
        FirebaseAnalytics.LogEvent("played_without_humdinger");
    }

    public void LogOpenStore()
    {
        FirebaseAnalytics.LogEvent("open_store");
    }

    public void LogCloseStore()
    {
        FirebaseAnalytics.LogEvent("close_store", "purchases", madePurchases);
    }

    public void LogSuggestions()
    {
        FirebaseAnalytics.LogEvent("suggestions");
    }

    public void LogRate()
    {
        FirebaseAnalytics.LogEvent("rate");
    }

    public void LogShare()
    {
        FirebaseAnalytics.LogEvent("share");
    }
}
