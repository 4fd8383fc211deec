/*
 * Drives a party-game round loop: BeginGame picks a random game from the enabled list, and
 * ShowText fills and animates the prompt, then polls flags set by the button handlers. Timed games
 * go through WaitForTimer, which runs the FireTimer countdown; games that are not skipped then
 * wait in WaitForPass for the pass button, and NextGame resets the screen, counts the round and
 * picks the next game at random. Each step is a coroutine that starts the next one. EndGameClicked
 * stops them, logs the rounds and fades the main menu back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : SingletonComponent<GameController>
{
    public CanvasGroup mainMenu;
    public CanvasGroup pass;
    public CanvasGroup timer;
    public CanvasGroup text;

    public Text askText;
    public Text titleText;
    public Text gameText;
    public Text gameText2;
    public Text intermediateText;

    public GameObject timerButton;
    public Text doneTimerText;
    public GameObject exitButton;

    public Animation gameAnimation;
    public Animation passAnimation;

    public float fadeTime;

    /// <summary>
    /// Set by BeginGame and reused by NextGame for each later random pick.
    /// </summary>
    private List<GameType> gameTypes;
    private GameType currentGameType;

    /// <summary>
    /// Click flags are set by the UI handlers, read by the polling coroutines and all cleared in
    /// ResetGame so a click in one round cannot carry into the next.
    /// </summary>
    private bool gameRunning = false;
    private bool timerStartClicked = false;
    private bool skipClicked = false;
    private bool passClicked = false;
    private bool timerDone = false;

    public bool GameRunning
    {
        get { return gameRunning; }
        // Setting this also shows or hides the exit button, so the button is visible only while a
        // game runs.
        set
        {
            gameRunning = value;
            exitButton.SetActive(value);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        GameRunning = false;
        // Starts from a reset screen: panels hidden, flags cleared, fire at full size.
        StartCoroutine(ResetGame());
    }

    public void BeginGame(List<GameType> enabledGames)
    {
        gameTypes = enabledGames;
        // Needs at least one enabled game; an empty list leaves no valid index and the lookup
        // throws.
        currentGameType = enabledGames[Random.Range(0, enabledGames.Count)];

        // If a game is already running, only the list and current type are replaced, and the
        // running chain uses the new list at its next NextGame.
        if(!GameRunning)
        {
            StartCoroutine(BeginGame());
        }
    }

    private IEnumerator BeginGame()
    {
        GameRunning = true;

        yield return StartCoroutine(ShowText());
    }

    private IEnumerator ShowText()
    {
        // setup text box

        switch(currentGameType)
        {
            case GameType.CHARADES:
                SetGameText(string.Empty, "Charades", "Do your best to act out:", "before your time runs out!", DataHandler.Instance.GetGameText(currentGameType), true);
                break;
            case GameType.MILLION:
                SetGameText(GetRandomAsk(), "Lottery Quandary", "You will win the lottery!", DataHandler.Instance.GetGameText(currentGameType), "...but only if, ", false);
                break;
            case GameType.THREEINFIVE:
                SetGameText(GetRandomAsk(), "3 in 5", "Name", DataHandler.Instance.GetGameText(currentGameType), "three:", true);
                break;
            case GameType.WOULDYOURATHER:
                // The entry holds both options joined by '&', e.g. "X&Y" gives "Would you rather
                // X", "or" and "Y"; fewer than two parts skips straight to the next game.
                string[] sides = DataHandler.Instance.GetGameText(currentGameType).Split('&');
                if(sides.Length < 2)
                {
                    yield return StartCoroutine(NextGame());
                    yield break;
                }
                SetGameText(GetRandomAsk(), "W Y R?", "Would you rather " + sides[0], sides[1], "or", false);
                break;
            case GameType.DRINKIF:
                SetGameText(string.Empty, "Drink If...", "Drink if..", DataHandler.Instance.GetGameText(currentGameType), "you have ever", false);
                break;
            case GameType.HUMDINGER:
                SetGameText(string.Empty, "Humdinger", "Hum or whistle: ", "in 30 seconds or less", DataHandler.Instance.GetGameText(currentGameType), true);
                break;
        }

        // Plays the "GameText" clip at 60% speed.
        gameAnimation["GameText"].speed = 0.6f;

        gameAnimation.Play();
        
        // Polls once a frame until a click sets a flag. Charades, 3 in 5 and Humdinger fade in the
        // timer and go to WaitForTimer, the others go straight to WaitForPass, and skip goes to
        // NextGame. Start is checked before skip, so if both are set in the same frame the start
        // wins.
        while(true)
        {
            yield return null;

            switch(currentGameType)
            {
                case GameType.CHARADES:
                    if(timerStartClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));
                        StartCoroutine(FadeInCanvasGroup(timer, 1.0f));

                        StartCoroutine(WaitForTimer());

                        yield break;
                    }
                    else if(skipClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(NextGame());

                        yield break;
                    }

                    break;
                case GameType.MILLION:
                    if(timerStartClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(WaitForPass());

                        yield break;
                    }
                    else if(skipClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(NextGame());

                        yield break;
                    }

                    break;
                case GameType.THREEINFIVE:
                    if(timerStartClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));
                        StartCoroutine(FadeInCanvasGroup(timer, 1.0f));

                        StartCoroutine(WaitForTimer());

                        yield break;
                    }
                    else if(skipClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(NextGame());

                        yield break;
                    }

                    break;
                case GameType.WOULDYOURATHER:
                    if(timerStartClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(WaitForPass());

                        yield break;
                    }
                    else if(skipClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(NextGame());

                        yield break;
                    }

                    break;
                case GameType.DRINKIF:
                    if(timerStartClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(WaitForPass());

                        yield break;
                    }
                    else if(skipClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(NextGame());

                        yield break;
                    }
                    break;
                case GameType.HUMDINGER:
                    if(timerStartClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));
                        StartCoroutine(FadeInCanvasGroup(timer, 1.0f));

                        StartCoroutine(WaitForTimer());

                        yield break;
                    }
                    else if(skipClicked)
                    {
                        yield return StartCoroutine(FadeOutCanvasGroup(text, 1.0f));

                        StartCoroutine(NextGame());

                        yield break;
                    }
                    break;
            }
        }
    }

    private IEnumerator WaitForTimer()
    {
        switch(currentGameType)
        {
            case GameType.CHARADES:
                // The callback sets timerDone when the countdown finishes or is stopped. The label
                // truncates the time, so 31.0 reads 31 only on the first frame and 30 for the
                // following second.
                StartCoroutine(FireTimer.Instance.StartTimer(31.0f, delegate { timerDone = true; }));
                break;
            case GameType.THREEINFIVE:
                StartCoroutine(FireTimer.Instance.StartTimer(6.0f, delegate { timerDone = true; }));            
                break;
            case GameType.HUMDINGER:
                StartCoroutine(FireTimer.Instance.StartTimer(31.0f, delegate { timerDone = true; }));
                break;
        }

        // Also ended early by OnClickTimerDone.
        while(!timerDone)
            yield return null;

        yield return StartCoroutine(FadeOutCanvasGroup(timer, 1.0f));

        StartCoroutine(WaitForPass());
    }

    private IEnumerator WaitForPass()
    {
        passAnimation["PassAnimation"].speed = 1;
        passAnimation.Play();

        // Regrows the fire to full size over 2 seconds while the pass prompt plays, ready for the
        // next timed round.
        FireTimer.Instance.ResetTimer(2.0f);

        while(!passClicked)
            yield return null;
        
        yield return StartCoroutine(FadeOutCanvasGroup(pass, 1.0f));

        StartCoroutine(NextGame());
    }

    private IEnumerator NextGame()
    {
        // Static counter, reported by EndGame through LogRoundsPlayed.
        FirebaseConnector.roundsPlayed++;

        yield return StartCoroutine(ResetGame());

        // Picks with replacement, so the same game can come up twice in a row.
        currentGameType = gameTypes[Random.Range(0, gameTypes.Count)];

        yield return StartCoroutine(BeginGame());
    }

    private IEnumerator EndGame()
    {
        // Logs the count before the screen is reset.
        FirebaseConnector.Instance.LogRoundsPlayed();

        yield return StartCoroutine(ResetGame());

        // Hides the exit button before the menu fades in over 2 seconds.
        GameRunning = false;
        
        yield return StartCoroutine(FadeInCanvasGroup(mainMenu, 2.0f));
    }

    private IEnumerator ResetGame()
    {
        passAnimation.Stop();
        gameAnimation.Stop();

        yield return null;

        // Zero-length fades finish inside the call: raycasts off and alpha 0 at once.
        StartCoroutine(FadeOutCanvasGroup(text, 0.0f));
        StartCoroutine(FadeOutCanvasGroup(pass, 0.0f));
        StartCoroutine(FadeOutCanvasGroup(timer, 0.0f));

        skipClicked = false;
        timerStartClicked = false;
        passClicked = false;
        timerDone = false;
        // A zero-length reset puts the fire back to full size immediately.
        FireTimer.Instance.ResetTimer(0.0f);
    }

    public string GetRandomAsk()
    {
        // Random.value lies in 0 to 1: below 0.25 asks left (25%), 0.25 up to 0.75 asks anyone
        // (50%), the rest asks right (25%); e.g. 0.6 gives "Ask anyone".
        float randomChance = Random.value;

        if(randomChance < 0.25f)
            return "Ask the person to your left";
        else if(randomChance < 0.75f)
            return "Ask anyone";

        return "Ask the person to your right";
    }

    public void SetGameText(string ask, string title, string game1, string game2, string intermediate, bool showButton)
    {
        askText.text = ask;
        titleText.text = title;
        gameText.text = game1;
        gameText2.text = game2;
        intermediateText.text = intermediate;

        // Timed games label the button "Start Timer" and the others "Done".
        switch(currentGameType)
        {
            case GameType.CHARADES:
                doneTimerText.text = "Start Timer";
                break;
            case GameType.MILLION:
                doneTimerText.text = "Done";
                break;
            case GameType.THREEINFIVE:
                doneTimerText.text = "Start Timer";
                break;
            case GameType.WOULDYOURATHER:
                doneTimerText.text = "Done";
                break;
            case GameType.DRINKIF:
                doneTimerText.text = "Done";
                break;
            case GameType.HUMDINGER:
                doneTimerText.text = "Start Timer";
                break;
        }
    }

    public IEnumerator FadeOutCanvasGroup(CanvasGroup canvas, float time)
    {
        // Clicks are blocked from the start so a fading panel cannot be pressed again.
        canvas.blocksRaycasts = false;
        float fullTime = time;
        while(time > 0.0f)
        {
            yield return null;

            time -= Time.deltaTime;
            // Alpha is the share of time left: with 1 second, after 0.25 s it is 0.75. The last
            // step can go below zero, so it is set to 0 after the loop.
            canvas.alpha = time/fullTime;
        }

        canvas.alpha = 0.0f;
    }

    public IEnumerator FadeInCanvasGroup(CanvasGroup canvas, float time)
    {
        float currentTime = 0.0f;
        while(currentTime < time)
        {
            yield return null;

            currentTime += Time.deltaTime;
            canvas.alpha = currentTime/time;
        }

        canvas.alpha = 1.0f;
        // Clicks are accepted only once the panel is fully shown.
        canvas.blocksRaycasts = true;
    }

    public void OnSkipClicked()
    {
        skipClicked = true;
    }

    public void OnTimerClicked()
    {
        timerStartClicked = true;
    }

    public void OnPassClicked()
    {
        passClicked = true;
    }

    public void EndGameClicked()
    {
        // Stops the running round chain, including any wait loop, before EndGame resets the
        // screen.
        StopAllCoroutines();
        StartCoroutine(EndGame());
    }

    public void OnClickTimerDone()
    {
        // Lets WaitForTimer move on, and StopTimer makes FireTimer end its countdown early.
        timerDone = true;
        FireTimer.Instance.StopTimer();
    }
}
