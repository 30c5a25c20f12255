/*
 * Builds either the role tool scene or the game's role image scene from a reset engine host. It
 * then steps one layer with its Inc and Dec buttons and reads the index label and the sprite the
 * layer shows. The second test draws GetRandomNature many times and checks that each layer's index
 * stays between 0 and its ImagesMax entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The role image editor (the tool's, and the game's RoleImageControl) builds a face from
/// image parts, steps parts and draws a random face; random faces reach every part.
/// </summary>
public class RoleImageTests : Play
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EditorStepsAndWrapsPartsAndShowsThem(bool m_GameEditor)
    {
        EngineHost.Reset();
        EngineHost.LogToConsole = false;
        // The theory runs once per build, so both editors are held to the same stepping and
        // wrapping rules.
        if (m_GameEditor)
            GameScene.BuildRoleImage();
        else
            GameScene.BuildRoleTool();
        GameScene.Run(0.5f);
        Text index = GameScene.Find("Earings/Index").GetComponent<Text>();
        int start = int.Parse(index.text);
        Assert.InRange(start, 0, 6);

        // Pressing Dec start+1 times walks down past 0. A start of 3 goes 2, 1, 0, then wraps to
        // 6.
        for (int i = 0; i <= start; i++)
        {
            GameScene.Press("Earings/Dec");
        }
        Assert.Equal("6", index.text);
        GameScene.Press("Earings/Inc");
        Assert.Equal("0", index.text);
        // Index 0 shows the sprite named Empty, so the first choice of a layer is no visible part.
        Assert.Equal("Empty", GameScene.Find("BackGround/WorkCard/HeadPanel/RoleImage/Earings").GetComponent<Image>().sprite.name);
        GameScene.Press("Earings/Dec");
        Assert.Equal("6", index.text);
        GameScene.Type("Earings/Offset/OffsetX", "12");
        GameScene.Press("Earings/Dec");
        Transform part = GameScene.Find("BackGround/WorkCard/HeadPanel/RoleImage/Earings").transform;
        Assert.Equal("Earings (5)", part.GetComponent<Image>().sprite.name);
        // The offset typed while at index 6 is still applied after stepping to 5, so the offset
        // belongs to the layer rather than to one part.
        Assert.Equal(12, part.localPosition.x);
        GameScene.Press("Random");
        Assert.InRange(int.Parse(index.text), 0, 6);
        Assert.Empty(EngineHost.ScriptErrors);
    }

    [Fact]
    public void RandomFacesReachTheLastPartOfEachLayer()
    {
        bool[] reached = new bool[RoleModel.ImageNum];
        // The range check includes ImagesMax[i], and reached records any draw equal to it, so the
        // top index of every layer must come up at least once in 2000 faces.
        for (int n = 0; n < 2000; n++)
        {
            RoleModel.ImageGroup face = RoleModel.instance.GetRandomNature();
            for (int i = 0; i < RoleModel.ImageNum; i++)
            {
                Assert.InRange(face.Images[i].Index, 0, RoleModel.ImagesMax[i]);
                reached[i] |= face.Images[i].Index == RoleModel.ImagesMax[i];
            }
        }
        Assert.All(reached, Assert.True);
    }
}
