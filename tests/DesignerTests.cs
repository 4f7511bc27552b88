/*
 * Drive the level designer scene through clicks, touches and its load and switch buttons. The
 * tests then check the board and the console export. Painting is checked both through the exported
 * codes and through each cell's sprite name. Loading and switching are checked through the tagged
 * board that replaces the original one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DesignerTests : GameTest
{
    /// <summary>
    /// Keeps only the quoted pieces: splitting 'a "3" b "0"' on quotes gives a , 3, b , 0 and an
    /// empty piece, and the odd indices hold 3 and 0.
    /// </summary>
    static string[] Codes(string printed)
    {
        return printed.Split('"').Where((part, i) => i % 2 == 1).ToArray();
    }

    [Fact]
    public void PaintedCellsExportAsCodesInRowsOfTwenty()
    {
        DesignerScene d = DesignerScene.Load();
        Transform board = d.board.transform;

        DesignerScene.Click(d.Type("glass"));
        DesignerScene.Click(board.GetChild(3).gameObject);
        DesignerScene.Click(d.Type("invisiblesteel"));
        DesignerScene.Click(board.GetChild(40).gameObject);
        // The log is cleared so that only the export is counted: 77 codes, the two painted cells
        // at indices 3 and 40, zeros everywhere else, and 20 codes on the second line.
        log.GetStringBuilder().Clear();
        d.designer.CreatePosList();

        Assert.Equal("Current Brick Type: invisiblesteel", TextOf(d.currentSelBrick));
        string[] lines = log.ToString().Split('\n');
        string[] codes = Codes(log.ToString());
        Assert.Equal(77, codes.Length);
        Assert.Equal("3", codes[3]);
        Assert.Equal("13", codes[40]);
        Assert.Equal(75, codes.Count(c => c == "0"));
        Assert.Equal(20, Codes(lines[1]).Length);
    }

    [Fact]
    public void TouchPaintsOnlyWhenTheTouchEnds()
    {
        DesignerScene d = DesignerScene.Load();
        GameObject cell = d.board.transform.GetChild(5).gameObject;

        Play.Touch(d.Type("letter"), TouchPhase.Ended);
        Play.Touch(cell, TouchPhase.Began);
        Assert.Equal("empty", cell.GetComponent<SpriteRenderer>().sprite.name);
        Play.Touch(cell, TouchPhase.Ended);

        Assert.Equal("letter", cell.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void LoadingALevelPutsItsLayoutAndSpritesOnTheBoard()
    {
        DesignerScene d = DesignerScene.Load();
        d.levelInput.GetComponent<Text>().text = "2";

        d.designer.OnLoadLevelClick(d.levelInput.GetComponent<Text>());
        // The replacement board is only checked after a Host step, while the old board must
        // already test false.
        Host.Step();

        GameObject board = GameObject.FindGameObjectWithTag("layoutonboard");
        Assert.Equal(71, board.transform.childCount);
        Assert.False(d.board);
        Assert.Equal("split1", board.transform.GetChild(7).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("arcaneDecoySprite", board.transform.GetChild(11).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("invisiblesteel", board.transform.GetChild(21).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("invisibleregular", board.transform.GetChild(24).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void SwitchingLayoutsReplacesTheBoard()
    {
        DesignerScene d = DesignerScene.Load();
        d.layoutCount.GetComponent<Text>().text = "71";

        d.designer.SwitchLayOuts(d.layoutCount);

        Assert.False(d.board);
        Assert.Equal(71, GameObject.FindGameObjectWithTag("layoutonboard").transform.childCount);
    }
}
