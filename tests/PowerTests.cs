/*
 * Checks glyph powers in a running round: using a power, spending glyph charges, opening the power
 * bars and which powers the main power orb offers. StartWithFireGlyph seeds an enabled fire glyph
 * with the split power, waits out the goal display and launches the orb, so touches act on a live
 * round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests : GameTest
{
    static GameScene StartWithFireGlyph(int gamesLeft)
    {
        Save(() =>
        {
            GameManager.savGlyphData["fireEnabled"] = 1;
            GameManager.savGlyphData["fireGamesLeft"] = gamesLeft;
            GameManager.savPowerUps["split"] = true;
        });
        GameScene scene = StartGame();
        Play.WaitForGoal();
        Play.Launch(scene);
        return scene;
    }

    [Fact]
    public void SplitUsesAGlyphChargeAndTheNextBrickHitTakesThePower()
    {
        GameScene scene = StartWithFireGlyph(2);
        GameObject split = scene.mainPowerOrb.transform.GetChild(0).gameObject;
        Assert.Equal("split", split.name);

        // Touching split spends one fire charge at once, going from 2 to 1. It updates the counter
        // text and its animation, writes the save, and arms the orb with the split power.
        Play.Touch(split, TouchPhase.Began);

        Assert.Equal(1, GameManager.savGlyphData["fireGamesLeft"]);
        Assert.Equal("1", TextOf(scene.fireAmt));
        Assert.True(scene.fireAmt.GetComponent<Animator>().GetBool("play"));
        Assert.Equal(1, Savemanager.LoadPLayer().glyphData["fireGamesLeft"]);
        Assert.Equal("split", BatScript.powerOnOrb);
        Assert.True(scene.orb.transform.GetChild(2).gameObject.activeSelf);

        Transform brick = GameRoom.justBricks[0];
        int index = brick.GetSiblingIndex();
        // The armed power goes to the first brick hit. That brick is replaced in the same sibling
        // slot by a splitpower clone, the orb's power resets to none, and the hit does not count
        // as a broken brick.
        Play.Collide(scene.orb, brick.gameObject);

        Assert.Equal("splitpower(Clone)", BrickScript.modelRbrickParent.transform.GetChild(index).name);
        Assert.Equal("none", BatScript.powerOnOrb);
        Assert.Equal(0, BatScript.totalNumOfBricksBroke);
    }

    [Fact]
    public void TheLastChargeDimsTheFireGroup()
    {
        GameScene scene = StartWithFireGlyph(1);
        GameObject split = scene.mainPowerOrb.transform.GetChild(0).gameObject;

        // Spending the last charge, going from 1 to 0, disables the split collider and fades the
        // button to alpha 0.3.
        Play.Touch(split, TouchPhase.Began);

        Assert.Equal(0, GameManager.savGlyphData["fireGamesLeft"]);
        Assert.False(split.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(0.3f, split.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void TheFireAndArcaneButtonsOpenTheirBarsAndAnyOtherTouchClosesThem()
    {
        GameScene scene = StartGame();

        Play.Touch(scene.fireButton, TouchPhase.Began);
        Assert.True(scene.fireBar.activeSelf);
        Assert.Single(scene.fireBar.GetComponentsInChildren<SpriteRenderer>());
        // The bar opens with one renderer and shows all five only after 0.3 seconds.
        Host.Run(0.3f);
        Assert.Equal(5, scene.fireBar.GetComponentsInChildren<SpriteRenderer>().Length);

        // Switching groups waits the same 0.3 seconds before the fire bar closes and the arcane
        // bar opens.
        Play.Touch(scene.arcaneButton, TouchPhase.Began);
        Assert.True(scene.fireBar.activeSelf);
        Host.Run(0.3f);
        Assert.True(scene.arcaneBar.activeSelf);
        Assert.False(scene.fireBar.activeSelf);

        // Any other touch, here on the wand, closes an open bar.
        Play.Touch(scene.bat, TouchPhase.Began);
        Assert.False(scene.arcaneBar.activeSelf);
    }

    [Fact]
    public void ThePowerBarShowsOnlyAnUnlockedPowerWhileGamesRemain()
    {
        Save(() =>
        {
            GameManager.savGlyphData["arcaneGamesLeft"] = 4;
            GameManager.savPowerUps["vortex"] = true;
        });

        GameScene scene = StartGame();

        Transform main = scene.mainPowerOrb.transform;
        // Slot 0 keeps the placeholder name power0, while slot 1 shows vortex, which is unlocked
        // with four arcane games left.
        Assert.Equal("power0", main.GetChild(0).name);
        Assert.Equal("vortex", main.GetChild(1).name);
        Assert.Equal("vortex", main.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ConsumeGlyphTakesOneChargeOfEachEnabledGlyphWithChargesLeft()
    {
        Save(() =>
        {
            GameManager.savGlyphData["fireEnabled"] = 1;
            GameManager.savGlyphData["fireGamesLeft"] = 0;
            GameManager.savGlyphData["arcaneGamesLeft"] = 3;
            GameManager.savGlyphData["blackEnabled"] = 1;
            GameManager.savGlyphData["blackGamesLeft"] = 2;
            GameManager.savPowerUps["mirror"] = true;
            GameManager.savPowerUps["lifedrain"] = true;
        });
        StartGame();

        // Fire is enabled but at 0, so it stays at 0. Arcane has games but is not enabled, so it
        // keeps 3. Black is enabled with 2, so it drops to 1.
        GameManager.gameManagerScript.ConsumeGlyph();

        Assert.Equal(0, GameManager.savGlyphData["fireGamesLeft"]);
        Assert.Equal(3, GameManager.savGlyphData["arcaneGamesLeft"]);
        Assert.Equal(1, GameManager.savGlyphData["blackGamesLeft"]);
    }
}
