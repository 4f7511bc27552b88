// The host's part: the level designer's scene, as its scene file and prefabs would hold it.
using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>
/// Builds the level designer's scene and offers two helpers for driving it. Load creates, between
/// Host.BeginBuild and Host.FinishBuild, a camera, a BrickScript holding two decoy sprites, a
/// 77-cell board, a palette of brick types, three labels and a LevelDesigner wired to them and to
/// two layout prefabs, then steps the host once. Type finds a palette child through the name's
/// index in BrickTypes, and Click sets a mouse-down over an object's screen position and steps
/// once.
/// </summary>
public class DesignerScene
{
    /// <summary>
    /// Palette entries are created in this order, so an entry's index here is also its child index
    /// under the palette; Type depends on that.
    /// </summary>
    public static readonly string[] BrickTypes = { "empty", "regular", "letter", "glass", "steel", "split1", "arcaneDecoySprite", "blackDecoySprite",
        "leftup", "leftdown", "rightup", "rightdown", "invisibleleftdown", "invisiblesteel" };
    public GameObject board, palette, currentSelBrick, levelInput, layoutCount;
    public LevelDesigner designer;

    public static DesignerScene Load()
    {
        Host.BeginBuild();
        DesignerScene s = new DesignerScene();
        MainCamera();
        // The brick sprites that the designer borrows from the game's BrickScript.
        Obj("bricks").With<BrickScript>(b => { b.arcaneBrick = Art("arcaneDecoySprite"); b.blackBrick = Art("blackDecoySprite"); });
        s.board = Layout(77);
        s.palette = Obj("palette").At(0f, -4.6f);
        for (int i = 0; i < BrickTypes.Length; i++)
        {
            // Seven entries per row, 0.8 apart and centred: index 9 gives column 2, x = (2 - 3) *
            // 0.8 = -0.8, and row 1, y = -0.5.
            GameObject type = Sprite(BrickTypes[i], s.palette, BrickTypes[i]).At((i % 7 - 3) * 0.8f, -(i / 7) * 0.5f);
            // Board cells carry the tag "rbrick" instead, so this tag tells palette entries apart
            // from cells.
            type.tag = "bricktypeDesign";
            type.With<BoxCollider2D>(b => b.size = new Vector2(0.75f, 0.4f));
        }
        GameObject ui = Ui("designerCanvas", null);
        s.currentSelBrick = Label("currentBrickType", ui);
        s.levelInput = Label("levelInput", ui);
        s.layoutCount = Label("layoutCount", ui);
        GameObject layout77 = Host.Prefab(() => Layout(77)), layout71 = Host.Prefab(() => Layout(71));
        s.designer = Obj("designer").With<LevelDesigner>(d =>
        {
            d.currentSelBrick = s.currentSelBrick;
            d.emptySprite = Art("empty");
            d.regularSprite = Art("regular");
            d.letterSprite = Art("letter");
            d.glassSprite = Art("glass");
            d.steelSprite = Art("steel");
            d.splitSprite = Art("split1");
            d.leftupSprite = Art("leftup");
            d.leftdownSprite = Art("leftdown");
            d.rightupSprite = Art("rightup");
            d.rightdownSprite = Art("rightdown");
            d.invisibleleftdownSprite = Art("invisibleleftdown");
            d.invisibleSteelSprite = Art("invisiblesteel");
            d.invisibleSteelDownSprite = Art("invisiblesteeldown");
            d.invisibleSteelUpSprite = Art("invisiblesteelup");
            d.invisibleRegularSprite = Art("invisibleregular");
            d.invisibleRegularUpSprite = Art("invisibleregularup");
            d.invisibleRegularDownSprite = Art("invisibleregulardown");
            d.invisibleGlassSprite = Art("invisibleglass");
            d.brickLayOutPrefabs = new[] { layout77, layout71 };
        });
        Host.FinishBuild();
        Host.Step();
        return s;
    }

    /// <summary>The palette's brick type of this name.</summary>
    public GameObject Type(string name)
    {
        // The name must be one of BrickTypes for the index to match a palette child.
        return palette.transform.GetChild(System.Array.IndexOf(BrickTypes, name)).gameObject;
    }

    /// <summary>A mouse click on an object of the scene, in the next frame.</summary>
    public static void Click(GameObject target)
    {
        Input.SetMouseDown(ScreenPoint(target.transform.position));
        Host.Step();
    }
}
