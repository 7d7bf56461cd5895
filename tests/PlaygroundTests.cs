/*
 * Exercises the playground: screen changes and back handling, the tutorial, item growth on the
 * grid, dragging items to boxes, weeds eating neighbouring crops, grid layout and launch counting.
 * The static helpers Item and Touch are shared with the other test classes. Item pulls an item
 * name out of Run's printed text, and Touch feeds one touch phase for one frame. Tests mix
 * scripted Run steps with direct reads and writes on the controller fields. GetNearFruit and
 * CountPositionFromIndex are also called with hand-built items or indices instead of through play.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlaygroundTests : Play
{
    /// <summary>The name of the first item of this type in what `show ItemParent` printed.</summary>
    internal static string Item(string shown, string type)
    {
        // Item names are type, row and column with single-digit indices, such as "fruit 3 0"; the
        // first match in the text wins.
        return Regex.Match(shown, type + @" \d \d").Value;
    }

    /// <summary>Touches the object's centre for one frame.</summary>
    internal static void Touch(TouchPhase phase, string name)
    {
        // The object's centre is projected through the main camera so the touch lands on it on
        // screen; only x and y are passed on.
        Vector3 point = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
        Engine.SetTouch(phase, new Vector2(point.x, point.y));
        // One frame at 30 frames a second lets the game handle this phase before the next Touch
        // call.
        Engine.Frame(1f / 30);
    }

    string Enter(string level = "Level_1")
    {
        Save("LaunchCount", 3);
        Start();
        // Tapping the level button before Play picks the difficulty; the one-second wait leaves
        // the playground just entered.
        return Run("wait 5", "tap " + level, "tap PlayBtn", "wait 1");
    }

    [Fact]
    public void PlayMenuRestartAndHelpMoveBetweenScreensAndBackPausesThenGoesToTheMenuAndThereQuits()
    {
        Enter("Level_2");
        GameManager game = GameManager.Instance;
        PlaygroundController pc = PlaygroundController.Instance;
        Assert.Equal(GameManager.Scenes.Playground, game.gSceneName);

        // Waiting 66 seconds outlasts the 65-second round, so the score table is up when ReplayBtn
        // is tapped; afterwards the table is gone and the timer is back above 60, so the round
        // restarted.
        Run("wait 66", "tap ReplayBtn", "wait 2");
        Assert.Equal(GameManager.Scenes.Playground, game.gSceneName);
        Assert.False(pc.TableOnScreen);
        Assert.True(pc.LevelTimer > 60);

        Run("wait 66", "tap MenuBtn", "wait 2");
        Assert.Equal(GameManager.Scenes.Menu, game.gSceneName);

        // RateLater clears the menu before HelpBtn opens the tutorial, as FruitTutor shows; back
        // there pauses instead of leaving.
        Run("wait 4", "tap RateLater", "tap HelpBtn", "wait 8", "back");
        Assert.NotNull(GameObject.Find("FruitTutor"));
        Assert.True(pc.PausePressed);

        // A second back from the pause returns to the menu, and back in the menu requests a quit.
        Run("wait 1", "back", "wait 2");
        Assert.Equal(GameManager.Scenes.Menu, game.gSceneName);
        Run("wait 4", "back");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheTutorialDropsTheBoxesAndTeachesThreeItemsWithArrowsThenFinishTutorialStartsTheLevel()
    {
        Start();
        // With no saved launch count this is the first launch, so Play opens the tutorial; eight
        // seconds let the boxes drop into place.
        string shown = Run("wait 5", "tap PlayBtn", "wait 8", "show BoxFruit", "show BoxVeg", "show BoxBad", "show FruitTutor", "show VegTutor", "show BadTutor");
        // Each box ends fully visible with an Arrow child; from fruit to weeds the boxes step
        // down, left and further forward in z.
        Assert.Contains("BoxFruit: position (-6.07, 1.3, -0.4) scale (1, 1, 1) sprite BoxFruit alpha 1 children [Arrow]", shown);
        Assert.Contains("BoxVeg: position (-6.43, -0.96, -0.5) scale (1, 1, 1) sprite BoxVeg alpha 1 children [Arrow]", shown);
        Assert.Contains("BoxBad: position (-6.79, -3.37, -0.6) scale (1, 1, 1) sprite BoxBad alpha 1 children [Arrow]", shown);
        Assert.DoesNotContain("not on screen", shown);

        Run("drag FruitTutor to BoxFruit", "wait 4", "drag VegTutor to BoxVeg", "wait 4");
        PlaygroundController pc = PlaygroundController.Instance;
        // WellDone waits for all three tutorial items; until FinishTutorial starts the level with
        // six items and goal 5, the playground stays empty.
        Assert.False(pc.WellDone.activeSelf);
        Run("drag BadTutor to BoxBad", "wait 5");
        Assert.True(pc.WellDone.activeSelf);
        Assert.Empty(pc.ItemsOnScreen);

        Run("tap FinishTutorial", "wait 1");
        Assert.False(pc.WellDone.activeSelf);
        Assert.Equal(6, pc.ItemsOnScreen.Count);
        Assert.Equal("5", pc.FruitsLeft.text);
    }

    [Fact]
    public void ItemsGrowInBatchesEveryFourSecondsUntilTheGridIsFullAndTurnIntoFruitVegetablesOrWeeds()
    {
        Enter();
        PlaygroundController pc = PlaygroundController.Instance;
        // Each batch grows three items: 6 at entry, then 9 and 12 after four-second waits;
        // Level_1's 3 by 4 grid is then full, so another wait adds none.
        Assert.Equal(6, pc.ItemsOnScreen.Count);
        Run("wait 4");
        Assert.Equal(9, pc.ItemsOnScreen.Count);
        Run("wait 4");
        Assert.Equal(12, pc.ItemsOnScreen.Count);
        Assert.Equal(0, pc.GetFreePositionsCount());

        Run("wait 4");
        Assert.Equal(12, pc.ItemsOnScreen.Count);
        // Every grown item's sprite comes from its type's pool: fruits, vegetables, or the single
        // Grass sprite for weeds.
        foreach (ItemRef item in pc.ItemReferenceOnScreen)
        {
            Sprite shown = item.GetFruit().GetComponent<SpriteRenderer>().sprite;
            Assert.Contains(shown, item.type == PlaygroundController.ItemTypes.fruit ? pc.FruitsAll
                : item.type == PlaygroundController.ItemTypes.veg ? pc.VegsAll : new[] { pc.Grass });
        }
    }

    [Fact]
    public void ATappedItemsCopyFollowsTheFingerAndACharacterCarriesItToTheRightBoxButAWrongBoxCostsFive()
    {
        Enter();
        PlaygroundController pc = PlaygroundController.Instance;
        string fruit = Item(Run("wait 3", "show ItemParent"), "fruit");
        // Began on the item then Moved onto BoxVeg makes a Copy follow the finger to the box;
        // Ended over ScoreText drops it without delivery, so the copy is gone and the score stays
        // 0.
        Touch(TouchPhase.Began, fruit);
        Touch(TouchPhase.Moved, "BoxVeg");
        Assert.Contains(fruit + " Copy: position (-7.23, -1.76, -0.7)", Run("show " + fruit + " Copy"));
        Touch(TouchPhase.Ended, "ScoreText");
        Assert.Contains("not on screen", Run("show " + fruit + " Copy"));
        Assert.Equal(0, pc.Score);

        // The item's Image name is also the name of the sound spoken for it.
        string name = GameObject.Find(fruit).GetComponent<ItemRef>().Image.name;
        string shown = Run("drag " + fruit + " to BoxFruit", "wait 2");
        Assert.Contains("[sound] Sounds/English/Fruits/" + name, shown);
        // Two seconds after the drop a character carries the item, as its parent is now a cloned
        // object.
        Assert.EndsWith("(Clone)", GameObject.Find(fruit).transform.parent.name);
        shown += Run("wait 2");
        // Two more seconds finish the delivery: a praise sound, 10 points, the basket at 0.2 (one
        // of Level_1's five) and the item removed.
        Assert.Matches(@"\[sound\] (Sounds/English/FRAZES/|PeppaLaght|DadWellDone|MomWelDone)", shown);
        Assert.Equal(10, pc.Score);
        Assert.Equal(0.2f, pc.Basket.fillAmount, 3);
        Assert.Null(GameObject.Find(fruit));
        // Free cells and items on screen together always make Level_1's twelve cells.
        Assert.Equal(12 - pc.ItemsOnScreen.Count, pc.GetFreePositionsCount());

        // A vegetable dropped into the fruit box plays WrongItem and takes five off, from 10 to 5.
        Assert.Contains("[sound] WrongItem", Run("drag " + Item(Run("show ItemParent"), "veg") + " to BoxFruit", "wait 1"));
        Assert.Equal(5, pc.Score);
    }

    [Fact]
    public void AWeedEatsTheCropItBitesUnlessTheWeedOrTheCropIsPickedFirst()
    {
        Enter();
        PlaygroundController pc = PlaygroundController.Instance;
        // Group 1 of the bite line is the weed and group 2 the crop; left alone, the crop is gone
        // three seconds later.
        Match bite = WaitForBite();
        Run("wait 3");
        Assert.Null(GameObject.Find(bite.Groups[2].Value));

        bite = WaitForBite();
        string crop = bite.Groups[2].Value;
        // Dragging the weed to BoxBad 0.6 seconds after the bite line saves the crop.
        Run("wait 0.6", "drag " + bite.Groups[1].Value + " to BoxBad", "wait 3");
        Assert.NotNull(GameObject.Find(crop));

        bite = WaitForBite();
        crop = bite.Groups[2].Value;
        int score = pc.Score;
        // Picking the bitten crop itself still earns the normal 10 points.
        Run("drag " + crop + " to Box" + (crop.StartsWith("fruit") ? "Fruit" : "Veg"), "wait 4");
        Assert.Equal(score + 10, pc.Score);
    }

    [Fact]
    public void CropsPickedBeforeAWeedBitesAreDeliveredAndNeverChewed()
    {
        Enter();
        PlaygroundController pc = PlaygroundController.Instance;
        ItemRef weed = null;
        // Polls in 0.1-second steps, for up to 60 seconds, for a weed whose BadGrassTimer has
        // dropped below 1.6.
        for (int i = 0; i < 600 && weed == null; i++)
        {
            Run("wait 0.1");
            weed = pc.ItemReferenceOnScreen.Find(item => item.type == PlaygroundController.ItemTypes.bad && item.BadGrassTimer < 1.6f);
        }
        string shown = "";
        // Crops one grid step away in row or column, a distance of 1, are the weed's possible
        // targets; all of them are delivered before the wait.
        foreach (ItemRef crop in pc.ItemReferenceOnScreen.FindAll(item => item.type != PlaygroundController.ItemTypes.bad
            && Math.Abs(item.IndexI - weed.IndexI) + Math.Abs(item.IndexJ - weed.IndexJ) == 1))
        {
            shown += Run("drag " + crop.name + " to Box" + (crop.type == PlaygroundController.ItemTypes.fruit ? "Fruit" : "Veg"));
        }
        shown += Run("wait 4");

        Assert.DoesNotContain("[sound] Chewing", shown);
        // The expected 30 is three deliveries at 10 points each.
        Assert.Equal(30, pc.Score);
    }

    [Fact]
    public void GridCellsAreLaidOutAroundEachLevelsOriginWithScaledCellsExceptOnHard()
    {
        Enter("Level_2");
        PlaygroundController pc = PlaygroundController.Instance;
        Assert.Equal(14, pc.GetFreePositionsCount());
        foreach (ItemRef item in pc.ItemReferenceOnScreen)
        {
            // Every item stands exactly at the position computed from its indices, compared
            // through Vector3's text form.
            Assert.Equal(Cell(item.IndexI, item.IndexJ), item.transform.position.ToString());
        }
        // One row down lowers y and moves z forward by 0.4, from 0 at row 0 to -1.2 at row 3, so
        // lower rows draw in front.
        Assert.Equal("(-1.70, 1.23, 0.00) (1.40, -4.03, -1.20)", Cell(0, 0) + " " + Cell(3, 2));

        // Controller fields are set directly, so the hard and easy layouts are checked without
        // entering those levels; the hard layout ignores Scale4Item.
        pc.HardLevel = 3;
        pc.HorizontalItemCount = 6;
        Assert.Equal("(-1.80, 1.00, 0.00) (4.20, -3.80, -1.20)", Cell(0, 0) + " " + Cell(3, 5));
        pc.HardLevel = 1;
        pc.VerticalItemCount = 3;
        pc.HorizontalItemCount = 4;
        pc.Scale4Item = 1.6f;
        Assert.Equal("(-1.95, 0.40, 0.00) (4.35, -3.80, -0.80)", Cell(0, 0) + " " + Cell(2, 3));
    }

    static string Cell(int i, int j)
    {
        // Only i and j are set, the two values the position is computed from.
        PlaygroundController.Index cell = new PlaygroundController.Index();
        cell.i = i;
        cell.j = j;
        return PlaygroundController.Instance.CountPositionFromIndex(cell).ToString();
    }

    static ItemRef Put(PlaygroundController.ItemTypes type, int i, int j)
    {
        // Builds a bare item with just a type and indices and adds it to the on-screen list, which
        // is enough for GetNearFruit to consider it.
        ItemRef item = new GameObject(type + " " + i + " " + j).AddComponent<ItemRef>();
        item.type = type;
        item.IndexI = i;
        item.IndexJ = j;
        PlaygroundController.Instance.ItemReferenceOnScreen.Add(item);
        return item;
    }

    [Fact]
    public void AWeedChoosesOnlyAnUneatenFruitOrVegetableBesideItAndNoCellAtANegativeIndex()
    {
        Start();
        Run("wait 1");
        ItemRef weed = Put(PlaygroundController.ItemTypes.bad, 1, 1);
        Put(PlaygroundController.ItemTypes.bad, 0, 1);
        Put(PlaygroundController.ItemTypes.fruit, 2, 2);
        Put(PlaygroundController.ItemTypes.veg, 1, 2).eated = true;
        ItemRef crop = Put(PlaygroundController.ItemTypes.fruit, 1, 0);
        PlaygroundController pc = PlaygroundController.Instance;

        // Around the weed at 1,1 sit another weed at 0,1, an eaten vegetable at 1,2 and a fruit
        // only diagonally at 2,2, so the fruit at 1,0 is its one choice; the second call returns
        // null, so a chosen fruit is not offered again.
        Assert.Same(crop, pc.GetNearFruit(weed));
        Assert.Null(pc.GetNearFruit(weed));
        // The crops at -1,0 and 0,-1 lie beside a weed at 0,0 but at negative indices, and neither
        // is chosen.
        Put(PlaygroundController.ItemTypes.fruit, -1, 0);
        Put(PlaygroundController.ItemTypes.veg, 0, -1);
        Assert.Null(pc.GetNearFruit(Put(PlaygroundController.ItemTypes.bad, 0, 0)));
    }

    [Fact]
    public void NoMoreWeedsGrowThanTheLevelAllowsAndTheRestBecomeCrops()
    {
        Enter("Level_3");
        PlaygroundController pc = PlaygroundController.Instance;
        // On Level_3 the weed count is checked every second for 30 seconds, never passes 4 and
        // ends at exactly 4.
        for (int second = 0; second < 30; second++)
        {
            Assert.True(pc.ItemReferenceOnScreen.FindAll(item => item.type == PlaygroundController.ItemTypes.bad).Count <= 4);
            Run("wait 1");
        }
        Assert.Equal(4, pc.ItemReferenceOnScreen.FindAll(item => item.type == PlaygroundController.ItemTypes.bad).Count);
    }

    [Fact]
    public void BackIsIgnoredWhileAScreenLoadsAndWhileTheScoreTableShows()
    {
        Save("LaunchCount", 3);
        Start();
        // The first back comes before the menu has loaded and the second right after Play while
        // the playground loads; neither quits nor pauses.
        Run("back", "wait 5", "tap Level_2", "tap PlayBtn", "back", "wait 1");
        PlaygroundController pc = PlaygroundController.Instance;
        Assert.False(Engine.QuitRequested);
        Assert.False(pc.PausePressed);

        // After 66 seconds the score table is up, and two backs there neither pause nor leave the
        // playground.
        Run("wait 66", "back", "wait 1", "back", "wait 2");
        Assert.False(pc.PausePressed);
        Assert.Equal(GameManager.Scenes.Playground, GameManager.Instance.gSceneName);
    }

    [Fact]
    public void EveryPlaygroundLaunchCountsTheFirstThreeTeachAndFromTheFifthTheMenuAsksToRate()
    {
        Start();
        // Each pass enters the playground once: LaunchCount follows the loop counter, the tutorial
        // shows on the first three launches only, and two backs return to the menu.
        for (int launch = 1; launch <= 5; launch++)
        {
            Run("wait 5");
            Assert.False(RateMeDialog.Instance.IsEnabled());
            Run("tap PlayBtn", "wait 9");
            Assert.Equal(launch, GameManager.Instance.LaunchCount);
            Assert.Equal(launch <= 3, GameObject.Find("FruitTutor") != null);
            Run("back", "back");
        }
        Run("wait 5");
        Assert.True(RateMeDialog.Instance.IsEnabled());
    }


    /// <summary>
    /// Polls in 0.1-second steps, for up to 30 seconds, for a printed line naming a weed and the
    /// crop it will eat, and fails the test if none appears.
    /// </summary>
    Match WaitForBite()
    {
        Match bite = Match.Empty;
        for (int i = 0; i < 300 && !bite.Success; i++)
        {
            bite = Regex.Match(Run("wait 0.1"), "Obj = (.+) will eat (.+)");
        }
        Assert.True(bite.Success);
        return bite;
    }
}
