/*
 * Checks how a round ends and what plays during it: reaching the goal, the 65-second score table
 * with its saved top five, pausing, the scenery animals and clouds, carrier voices and refilling a
 * delivered cell. Enter saves the difficulty, a launch count past the tutorial and any top-five
 * scores before Start, then opens the playground. Several tests set controller fields such as
 * RightCount, Score or LevelTimer directly to reach an end state quickly, then let Run advance
 * time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : Play
{
    /// <summary>Starts past the tutorial on a level with these saved scores, and opens the playground.</summary>
    void Enter(int level, params int[] scores)
    {
        Save("LaunchCount", 3);
        Save("HardLevel", level);
        for (int i = 0; i < scores.Length; i++)
        {
            // Scores go under Score0 onward in the given order; every caller lists them highest
            // first.
            Save("Score" + i, scores[i]);
        }
        Start();
        Run("wait 5", "tap PlayBtn", "wait 4");
    }

    static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    [Fact]
    public void OnEasyTheFifthDeliveryEndsTheLevelAndFinishStartsTheNextWithGoalEight()
    {
        Enter(1);
        // Four deliveries are already counted, so the next one meets Level_1's goal of 5.
        PlaygroundController.Instance.RightCount = 4;
        string fruit = PlaygroundTests.Item(Run("show ItemParent"), "fruit");
        Run("drag " + fruit + " to BoxFruit", "wait 4");

        // WellDoneNew shows and the remaining count reads 0; Finish then hides it and starts the
        // next round with a goal of 8.
        Assert.Contains("WellDoneNew: position (1, 0.5, -2.5) scale (1, 1, 1)", Run("show WellDoneNew"));
        Assert.Contains("text \"0\"", Run("show FruitsLeft"));
        Assert.Contains("WellDoneNew: not on screen", Run("tap Finish", "wait 2", "show WellDoneNew"));
        Assert.Contains("text \"8\"", Run("show FruitsLeft"));
    }

    [Fact]
    public void AtSixtyFiveSecondsTheTableShowsScoreAndTopFiveWithTheHighScoreLabelAndTheScoresAreSaved()
    {
        Enter(2, 50, 40, 30, 15, 10);
        // Two fruits at 10 each make 20; at about 50 seconds the table still waits below the
        // screen at y -11.
        Run("drag fruit 3 0 to BoxFruit", "drag fruit 3 1 to BoxFruit", "wait 50");
        Assert.Contains("TableRec: position (0, -11,", Run("show TableRec"));

        // At 65 seconds the table is at y 0 over a half-faded overlay; 20 sorts in between 30 and
        // 15, pushing 10 out of the top five.
        string table = Run("wait 15", "show TableRec", "show CurScore", "show HighScore4", "show HighScore5", "show HighscoreLabel", "show FadePause");
        Assert.Contains("TableRec: position (0, 0,", table);
        Assert.Contains("sprite FadePause alpha 0.5", table);
        Assert.Contains("CurScore: position (0, 2.2, -3.6) scale (1, 1, 1) text \"20\"", table);
        Assert.Contains("HighScore4: position (0, -0.9, -3.6) scale (1, 1, 1) text \"20\"", table);
        Assert.Contains("HighScore5: position (0, -1.6, -3.6) scale (1, 1, 1) text \"15\"", table);
        Assert.Contains("HighscoreLabel: position", table);

        Run("quit");
        Start();
        Run("wait 1");
        // The new top five is read back after the restart.
        Assert.Equal(new[] { 50, 40, 30, 20, 15 }, PlaygroundController.Instance.Scores);
    }


    [Theory]
    [InlineData(35, "50 40 35 30 20", true)]
    [InlineData(15, "50 40 30 20 15", true)]
    [InlineData(5, "50 40 30 20 10", false)]
    public void TheTableSortsTheNewScoreInAndOnlyAScoreThatEntersTheTopFiveShowsTheHighScoreLabel(int score, string top, bool label)
    {
        Enter(2, 50, 40, 30, 20, 10);
        PlaygroundController.Instance.Score = score;
        // A LevelTimer of 0.1 ends the round within the next wait; 35 enters third, 15 goes last
        // after 20 and pushes 10 out, and 5 enters nowhere and gets no label.
        PlaygroundController.Instance.LevelTimer = 0.1f;
        string shown = Run("wait 4", "show HighscoreLabel");

        Assert.Equal(top, string.Join(" ", Enumerable.Range(1, 5).Select(i => Find<Text>("HighScore" + i).text)));
        Assert.Equal(label, !shown.Contains("not on screen"));
    }

    [Fact]
    public void PauseFreezesTweensAnimatorsBirdsAndSoundsUnderTheOverlayAndAgainResumes()
    {
        Enter(2);
        // Paused while the carriers walk and HippoDad grunts.
        Run("drag fruit 3 0 to BoxFruit", "drag fruit 3 1 to BoxFruit", "wait 1.1", "back", "wait 1");
        // The dad's audio source is taken while paused so its state can be compared before and
        // after resuming.
        AudioSource voice = GameManager.Instance.dadAudioSource;
        string[] moving = { "show HippoDad(Clone)", "show Bird1(Clone)", "show TimeSlide" };
        // The shown text of a carrier, a bird and the time slider is the snapshot; five paused
        // seconds must leave it unchanged and silent.
        string frozen = Run(moving);

        Assert.DoesNotContain("[sound]", Run("wait 5"));
        Assert.Equal(frozen, Run(moving));
        Assert.False(voice.isPlaying);
        Assert.False(Find<Animator>("PeppaBody").enabled);
        Assert.Contains("alpha 0.5", Run("show FadePause"));

        // Resuming restarts the paused voice at once, falling fruit sounds within three seconds,
        // the snapshot changes and the overlay's alpha returns to 0.
        Run("tap PauseBtnPlay");
        Assert.True(voice.isPlaying);
        Assert.Contains("[sound] FruitFall", Run("wait 3"));
        Assert.NotEqual(frozen, Run(moving));
        Assert.Contains("FadePause: not on screen", Run("show FadePause"));
        Assert.Equal(0f, PlaygroundController.Instance.FadePause.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void BirdsLoopTheirPathsAndCallWhenTappedTheDuckWalksTurnsAndQuacksCloudsDriftAndWrap()
    {
        Enter(2);
        Assert.Contains("[sound] Duck", Run("tap Duck"));
        Vector3 bird = At("Bird1(Clone)");
        float duck = At("Duck").x;
        float cloud = At("Cloud3").x;
        Run("wait 2");
        // Bird1 has moved over one unit at two seconds yet is back within 0.1 of its start at
        // eight, having looped its path.
        Assert.True(Vector3.Distance(bird, At("Bird1(Clone)")) > 1f);
        Assert.True(At("Duck").x > duck);
        Assert.True(At("Cloud3").x > cloud);
        Run("wait 6");
        Assert.True(Vector3.Distance(bird, At("Bird1(Clone)")) < 0.1f);
        Assert.Contains("[sound] BirdSound", Run("tap Bird1(Clone)"));

        // By sixteen seconds the duck walks toward smaller x, and Cloud3, which drifted right, has
        // wrapped past the screen's left edge.
        Run("wait 7");
        duck = At("Duck").x;
        Run("wait 1");
        Assert.True(At("Duck").x < duck);
        Assert.True(At("Cloud3").x < GetScreen.left);
    }


    [Fact]
    public void CarriersGruntOrLaughOnTheirWayDadAndBrotherAlways()
    {
        Enter(2);
        // Two fruits and a vegetable send carriers; the dad and the brother each must grunt or
        // laugh.
        string voices = Run("drag fruit 3 0 to BoxFruit", "drag fruit 3 1 to BoxFruit", "drag veg 2 2 to BoxVeg", "wait 4");

        Assert.Matches(@"\[sound\] HippoDad(Grunting|Laughter)", voices);
        Assert.Matches(@"\[sound\] HippoBrother(Grunting|Laughter)", voices);
    }

    [Fact]
    public void ADeliveryPastTheGoalStillDropsTheItemTheCarrierLeavesAndTheCellIsRefilled()
    {
        // Easy, goal 5: the grid is full by now, so the next batch must fill the freed cell.
        Enter(1);
        Run("wait 5");
        GameObject item = GameObject.Find("fruit 2 0");
        // A RightCount of 5 means the goal is already met, so this delivery lands past it.
        PlaygroundController.Instance.RightCount = 5;
        Run("drag fruit 2 0 to BoxFruit", "wait 4");

        // Unity's == is used, so the destroyed item compares equal to null.
        Assert.True(item == null);
        Assert.Contains("Hippo(Clone): not on screen", Run("show Hippo(Clone)"));
        // Some item, of any type, again fills row 2, column 0 in the ItemParent listing.
        Assert.Matches(@"\w+ 2 0[,\]]", Run("show ItemParent"));
    }

}
