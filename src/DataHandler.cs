/*
 * Hands out random prompt strings for six game types, each drawn without repeats until that type's
 * pool runs dry, after which the prompts already shown become the pool again. On Awake, prompts
 * from each purchased theme pack are read from a CSV text resource by fgCSVReader, whose per-row
 * callback appends each column to its own pool. fgCSVReader walks the text one character at a
 * time, builds fields and passes each finished row to the callback, reusing one list for every
 * row.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataHandler : SingletonComponent<DataHandler>
{
    /// <summary>
    /// Pools still available to draw from, one per game type; set in the inspector and grown by
    /// theme packs in Awake. At runtime GetGameText removes entries from these and may replace a
    /// list with its seen list.
    /// </summary>
    public List<string> lottoQuestions, threeInFiveQuestions, wouldYouRatherQuestions, charadesQuestions, drinkIfQuestions, humdingerQuestions;

    /// <summary>
    /// Prompts already handed out since the matching pool was last refilled.
    /// </summary>
    private List<string> lottoSeen, threeInFiveSeen, wouldYouSeen, charadesSeen, drinkIfSeen, humdingerSeen;

    [Header("Theme Packs")]
    public List<ThemePackInfo> themePacks;

    protected override void Awake()
    {
        base.Awake();
        // These lists are private and so not serialized by Unity; they must be created here before
        // GetGameText can add to them.
        lottoSeen = new List<string>();
        threeInFiveSeen = new List<string>();
        wouldYouSeen = new List<string>();
        charadesSeen = new List<string>();
        drinkIfSeen = new List<string>();
        humdingerSeen = new List<string>();

        // Runs last, so purchased pack prompts are appended after the inspector-set prompts in
        // each pool.
        AddThemePacks();
    }

    /// <summary>
    /// Picks a random index in the pool for the given type, removes that prompt and copies it to
    /// the seen list, so no prompt repeats until the pool empties. Unity's integer Random.Range
    /// excludes its upper bound, so with 3 prompts the index is 0, 1 or 2. GameType values without
    /// a case return an empty string.
    /// </summary>
    public string GetGameText(GameType currentGameType)
    {
        switch (currentGameType)
        {
            case GameType.CHARADES:
                if (charadesQuestions.Count > 0)
                {
                    int index = Random.Range(0, charadesQuestions.Count);
                    string value = charadesQuestions[index];
                    charadesQuestions.RemoveAt(index);
                    charadesSeen.Add(value);
                    return value;
                }
                else
                {
                    // Pool exhausted: the seen list object itself becomes the new pool and a fresh
                    // seen list starts, so every prompt is eligible again; pool and seen list
                    // together must hold at least one prompt for the draw below to find an entry.
                    charadesQuestions = charadesSeen;
                    charadesSeen = new List<string>();
                    int index = Random.Range(0, charadesQuestions.Count);
                    string value = charadesQuestions[index];
                    charadesQuestions.RemoveAt(index);
                    charadesSeen.Add(value);
                    return value;
                }
            // MILLION draws from the lotto lists, which are filled from the second CSV column.
            case GameType.MILLION:
                if (lottoQuestions.Count > 0)
                {
                    int index = Random.Range(0, lottoQuestions.Count);
                    string value = lottoQuestions[index];
                    lottoQuestions.RemoveAt(index);
                    lottoSeen.Add(value);
                    return value;
                }
                else
                {
                    lottoQuestions = lottoSeen;
                    lottoSeen = new List<string>();
                    int index = Random.Range(0, lottoQuestions.Count);
                    string value = lottoQuestions[index];
                    lottoQuestions.RemoveAt(index);
                    lottoSeen.Add(value);
                    return value;
                }
            case GameType.THREEINFIVE:
                if (threeInFiveQuestions.Count > 0)
                {
                    int index = Random.Range(0, threeInFiveQuestions.Count);
                    string value = threeInFiveQuestions[index];
                    threeInFiveQuestions.RemoveAt(index);
                    threeInFiveSeen.Add(value);
                    return value;
                }
                else
                {
                    threeInFiveQuestions = threeInFiveSeen;
                    threeInFiveSeen = new List<string>();
                    int index = Random.Range(0, threeInFiveQuestions.Count);
                    string value = threeInFiveQuestions[index];
                    threeInFiveQuestions.RemoveAt(index);
                    threeInFiveSeen.Add(value);
                    return value;
                }
            case GameType.WOULDYOURATHER:
                if (wouldYouRatherQuestions.Count > 0)
                {
                    int index = Random.Range(0, wouldYouRatherQuestions.Count);
                    string value = wouldYouRatherQuestions[index];
                    wouldYouRatherQuestions.RemoveAt(index);
                    wouldYouSeen.Add(value);
                    return value;
                }
                else
                {
                    wouldYouRatherQuestions = wouldYouSeen;
                    wouldYouSeen = new List<string>();
                    int index = Random.Range(0, wouldYouRatherQuestions.Count);
                    string value = wouldYouRatherQuestions[index];
                    wouldYouRatherQuestions.RemoveAt(index);
                    wouldYouSeen.Add(value);
                    return value;
                }
            case GameType.DRINKIF:
                if (drinkIfQuestions.Count > 0)
                {
                    int index = Random.Range(0, drinkIfQuestions.Count);
                    string value = drinkIfQuestions[index];
                    drinkIfQuestions.RemoveAt(index);
                    drinkIfSeen.Add(value);
                    return value;
                }
                else
                {
                    drinkIfQuestions = drinkIfSeen;
                    drinkIfSeen = new List<string>();
                    int index = Random.Range(0, drinkIfQuestions.Count);
                    string value = drinkIfQuestions[index];
                    drinkIfQuestions.RemoveAt(index);
                    drinkIfSeen.Add(value);
                    return value;
                }
            case GameType.HUMDINGER:
                if (humdingerQuestions.Count > 0)
                {
                    int index = Random.Range(0, humdingerQuestions.Count);
                    string value = humdingerQuestions[index];
                    humdingerQuestions.RemoveAt(index);
                    humdingerSeen.Add(value);
                    return value;
                }
                else
                {
                    humdingerQuestions = humdingerSeen;
                    humdingerSeen = new List<string>();
                    int index = Random.Range(0, humdingerQuestions.Count);
                    string value = humdingerQuestions[index];
                    humdingerQuestions.RemoveAt(index);
                    humdingerSeen.Add(value);
                    return value;
                }
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Loads each theme pack whose purchaseID exists as a PlayerPrefs key, whatever value is
    /// stored; all other packs are skipped.
    /// </summary>
    private void AddThemePacks()
    {
        foreach (ThemePackInfo i in themePacks)
        {
            if (!PlayerPrefs.HasKey(i.purchaseID)) continue;

            // An exception from one pack, such as a missing resource making Resources.Load return
            // null, is logged and the loop goes on to the next pack; prompts already added from
            // the failing pack stay in the pools.
            try
            {
                AddToData(i.resourceName);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }

    private void AddToData(string path)
    {
        // The resource name is a path inside a Resources folder, given without file extension.
        TextAsset asset = Resources.Load<TextAsset>(path);
        // The whole text is parsed in one call; lineReader receives each row in order.
        fgCSVReader.LoadFromString(asset.text, new fgCSVReader.ReadLineDelegate(lineReader));
    }

    /// <summary>
    /// Maps one CSV row into the pools by column: 0 charades, 1 lotto, 2 three-in-five, 3
    /// would-you-rather, 4 drink-if, 5 humdinger. Missing or empty cells are skipped and further
    /// columns ignored. Only the strings are kept, which matters because the reader clears and
    /// reuses the row list after this returns.
    /// </summary>
    void lineReader(int lineIndex, List<string> line)
    {
        if (line.Count > 0 && line[0].Length > 0)
        {
            charadesQuestions.Add(line[0]);
        }
        if (line.Count > 1 && line[1].Length > 0)
        {
            lottoQuestions.Add(line[1]);
        }
        if (line.Count > 2 && line[2].Length > 0)
        {
            threeInFiveQuestions.Add(line[2]);
        }
        if (line.Count > 3 && line[3].Length > 0)
        {
            string tmp = line[3];
            // Every " or " becomes "&", so "Fly or swim" is stored as "Fly&swim"; a cell
            // containing neither " or " nor an existing "&" is dropped.
            tmp = tmp.Replace(" or ", "&");
            if (tmp.Contains("&"))
            {
                wouldYouRatherQuestions.Add(tmp);
            }
        }
        if (line.Count > 4 && line[4].Length > 0)
        {
            drinkIfQuestions.Add(line[4]);
        }
        if (line.Count > 5 && line[5].Length > 0)
        {
            humdingerQuestions.Add(line[5]);
        }
    }

}
/// <summary>
/// Small CSV parser that reports rows through a callback instead of returning them.
/// </summary>
public class fgCSVReader
{

    public delegate void ReadLineDelegate(int line_index, List<string> line);

    /// <summary>
    /// Reads the whole file into memory and parses it exactly as LoadFromString does.
    /// </summary>
    public static void LoadFromFile(string file_name, ReadLineDelegate line_reader)
    {
        LoadFromString(System.IO.File.ReadAllText(file_name), line_reader);
    }
    /// <summary>
    /// Splits text into comma-separated fields with double-quote quoting; a doubled quote inside
    /// quotes yields one literal quote, and commas and newlines inside quotes stay in the field.
    /// For example x,"a ""b"", c" followed by a newline gives the row [x, a "b", c]. The row list
    /// passed to line_reader is cleared after each call, so callers must copy what they keep. Empty
    /// input calls line_reader zero times.
    /// </summary>
    public static void LoadFromString(string file_contents, ReadLineDelegate line_reader)
    {
        int end = file_contents.Length;
        int index = 0;
        List<string> current_line = new List<string>();
        // Counts rows handed to line_reader, starting at 0.
        int line_index = 0;
        System.Text.StringBuilder current_field = new System.Text.StringBuilder(string.Empty);
        bool in_quotes = false;
        while (index < end)
        {
            char c = file_contents[index++];
            switch (c)
            {
                case '"':
                    // A quote opens quoting even in the middle of a field; the quote characters
                    // themselves are never added to the field.
                    if (!in_quotes)
                    {
                        in_quotes = true;
                    }
                    else
                    {
                        // A closing quote as the very last character ends quoting and jumps to the
                        // comma case to flush the final field and row.
                        if (index == end)
                        {
                            in_quotes = false;
                            goto case ',';
                        }
                        else
                        {
                            // Two quotes in a row inside quotes are an escaped quote; index is
                            // advanced past the second one so it is not read again.
                            if (file_contents[index] == '"')
                            {
                                current_field.Append("\"");
                                ++index;
                            }
                            else
                            {
                                in_quotes = false;
                            }
                        }
                    }
                    break;
                // This also drops carriage returns inside quoted fields, so CRLF text yields the
                // same rows as LF text.
                case '\r': // Ignore carriage returns.
                    break;
                case '\n': // Fall through.
                case ',':
                    if (in_quotes)
                    {
                        current_field.Append(c);
                    }
                    else
                    {
                        // Outside quotes the separator ends the field; setting Length to 0 empties
                        // the builder for the next field.
                        current_line.Add(current_field.ToString());
                        current_field.Length = 0;
                        // A row is emitted at a newline or at a comma that is the last character,
                        // so a trailing newline adds no empty row.
                        if (c == '\n' || index == end)
                        {
                            line_reader(line_index++, current_line);
                            current_line.Clear();
                        }
                    }
                    break;
                default:
                    current_field.Append(c);
                    // When unquoted, the last character of input reuses the comma case to flush
                    // the final field and row, since no separator follows it.
                    if (index == end)
                        goto case ',';
                    break;
            }
        }
    }
}
