/*
 * Each test stores a tap count, rebuilds the example's scene and runs one frame so the scripts
 * start, then drives commands through Run and checks the status line. Together they check the
 * counts where the view changes: the door at 0, the character at 100, the plus menu at 250, fish
 * at 450, stab at 700 and the end screen at 1000. They also check effect lifetimes, the mode
 * choice, replay and the g reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, each building the example's scene and driving it through its commands. The
/// engine's state is static, so they stay in this one class, which xunit runs one at a time.
/// </summary>
public class JobTests
{
    /// <summary>
    /// PlayerPrefs outlives Build, so the count is set first; wait 0.02 is exactly one frame,
    /// giving Start and one Update.
    /// </summary>
    static string Start(int tap)
    {
        PlayerPrefs.SetInt("tap", tap);
        Example.Build();
        return Example.Run("wait 0.02");
    }

    static List<GameObject> Spawned()
    {
        return Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToList();
    }

    [Fact]
    public void DoorCountsTouchesAndClicks()
    {
        Start(0);
        Assert.Equal("tap 0 | shown first | flags  | sounds  | spawned ", Example.Run("touch 8 8"));
        Assert.StartsWith("tap 1 | shown first | flags doortouch | sounds slam | spawned kick(Clone) 1,2 pieces.", Example.Run("touch 1 2"));
        // Index 1 is the first piece, since the kick copy is added to the list before it.
        GameObject piece = Spawned()[1];
        Assert.InRange(piece.transform.position.x, -3f, 3f);
        Assert.InRange(piece.transform.position.y, -4f, 4f);
        Assert.Contains("| flags  |", Example.Run("up"));
        // The kick effect lives 0.5 s and the piece 1 s, so after half a second only the piece
        // remains and after a whole second nothing does.
        Example.Run("wait 0.5");
        Assert.Equal(new[] { piece }, Spawned());
        Example.Run("wait 0.5");
        Assert.Empty(Spawned());
        Assert.StartsWith("tap 2 | shown first | flags doortouch | sounds slam | spawned kick(Clone) 1,1 pieces.", Example.Run("click 1 1"));
    }

    [Fact]
    public void CharacterKicksFromHundred()
    {
        Start(100);
        Assert.StartsWith("tap 101 | shown second | flags getclick | sounds kick | spawned pieces.", Example.Run("touch 0 0"));
        Example.Run("up");
        Assert.StartsWith("tap 102 | shown second | flags getclick | sounds kick | spawned pieces.", Example.Run("click 0 0"));
    }

    [Fact]
    public void ModeMenuOpensClosesAndSetsTheMode()
    {
        Start(250);
        // Elec is still hidden here, so this press only runs a frame.
        Example.Run("press elec");
        // At 250 the menu shows only elec and punch, and a second press closes it.
        Assert.Contains("| shown second plus panel mask elec punch |", Example.Run("press plus"));
        Assert.Contains("| shown second plus |", Example.Run("press plus"));
        Example.Run("press plus");
        // Choosing a mode closes the menu, and the next touch uses that mode.
        Assert.Contains("| shown second plus |", Example.Run("press elec"));
        Assert.Contains("| flags getelec | sounds elect | spawned pieces1.", Example.Run("touch 0 0"));
        Example.Run("up");
        Example.Run("press plus");
        Example.Run("press punch");
        Assert.Contains("| flags getclick | sounds kick |", Example.Run("touch 0 0"));
    }

    [Fact]
    public void FishAndStabOpenAtTheStageThresholds()
    {
        Start(449);
        Assert.Contains("| shown second plus panel mask elec punch |", Example.Run("press plus"));
        // Start rebuilds each time, so the three checks stand apart: 449 lacks fish, 450 adds it
        // and 700 adds stab.
        Start(450);
        Assert.Contains("| shown second plus panel mask elec fish punch |", Example.Run("press plus"));
        Start(700);
        Assert.Contains("| shown second plus panel mask elec fish stab punch |", Example.Run("press plus"));
        Assert.Contains("| shown second plus |", Example.Run("press stab"));
        Assert.Contains("| flags getstab | sounds stabhand | spawned pieces3.", Example.Run("touch 0 0"));
    }

    [Fact]
    public void StagesFollowTheCount()
    {
        Assert.Contains("| shown first |", Start(0));
        Assert.Contains("| shown second |", Start(100));
        Assert.Contains("| shown second plus |", Start(250));
        Start(999);
        Example.Run("press plus");
        // This touch takes 999 to 1000, which shows the end and replay.
        Assert.StartsWith("tap 1000 | shown second end replay |", Example.Run("touch 0 0"));
    }

    [Fact]
    public void ReplayStartsOverInKickMode()
    {
        Start(999);
        Example.Run("press plus");
        Example.Run("press elec");
        Example.Run("touch 0 0");
        Example.Run("up");
        // Replay sets the count to 0 and brings back the door; once the count is raised to 100,
        // the chosen elec mode is gone and a touch kicks.
        Assert.StartsWith("tap 0 | shown first |", Example.Run("press replay"));
        PlayerPrefs.SetInt("tap", 100);
        Example.Run("wait 0.02");
        Assert.Contains("| flags getclick | sounds kick |", Example.Run("touch 0 0"));
    }

    [Fact]
    public void HoldingGClearsTheCountInBothStages()
    {
        Start(50);
        // Holding g empties the count in both the door stage and the character stage.
        Assert.StartsWith("tap 0 |", Example.Run("hold g"));
        Start(500);
        Assert.StartsWith("tap 0 |", Example.Run("hold g"));
    }
}
