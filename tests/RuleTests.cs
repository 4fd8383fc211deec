/*
 * Checks the pieces that play rests on: the fgCSVReader parse, the draw order of a deck and the
 * sort order of StoreItem. Only the deck test loads the scene; the other tests call the types
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The rules that play rests on: the CSV reader, the decks and the store's order.</summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// Copies each record handed to the callback into a new list, keeping their order; the record
    /// index is ignored.
    /// </summary>
    static List<List<string>> Read(string text)
    {
        var records = new List<List<string>>();
        fgCSVReader.LoadFromString(text, (index, line) => records.Add(new List<string>(line)));
        return records;
    }

    [Fact]
    public void CsvReader_QuotedFieldsCarriageReturnsAndALastRecordWithoutNewline()
    {
        // The quoted second field keeps its comma, reads its \r\n as \n and each doubled quote as
        // one quote; the final record ends without a newline.
        var records = Read("a,\"b, c\r\nsaid \"\"hi\"\"\"\r\nd,e");

        Assert.Equal(new[] { "a", "b, c\nsaid \"hi\"" }, records[0]);
        Assert.Equal(new[] { "d", "e" }, records[1]);
        Assert.Equal(2, records.Count);
        Assert.Equal(new[] { "f", "g" }, Read("f,\"g\"").Single());
        Assert.Empty(Read(""));
    }

    [Fact]
    public void Deck_NoQuestionComesAgainUntilItRunsOut_ThenTheSeenOnesComeBack()
    {
        Start();
        string[] deck = scene.data.lottoQuestions.OrderBy(q => q).ToArray();

        // The Lotto deck holds three questions, so the first three draws and the next three must
        // each contain every question once.
        string[] first = Enumerable.Range(0, 3).Select(i => scene.data.GetGameText(GameType.MILLION)).ToArray();
        string[] second = Enumerable.Range(0, 3).Select(i => scene.data.GetGameText(GameType.MILLION)).ToArray();

        Assert.Equal(deck, first.OrderBy(q => q));
        Assert.Equal(deck, second.OrderBy(q => q));
    }

    [Fact]
    public void StoreItems_SortGameModesFirstThenByName()
    {
        var items = new List<StoreItem>
        {
            new StoreItem { type = StoreItemType.THEME, name = "B" },
            new StoreItem { type = StoreItemType.GAMEMODE, name = "B" },
            new StoreItem { type = StoreItemType.THEME, name = "A" },
            new StoreItem { type = StoreItemType.GAMEMODE, name = "A" },
        };
        // StoreItem's comparison puts GAMEMODE before THEME, then orders by name.
        items.Sort();

        Assert.Equal(new[] { "GAMEMODE A", "GAMEMODE B", "THEME A", "THEME B" }, items.Select(item => item.type + " " + item.name));
    }
}
