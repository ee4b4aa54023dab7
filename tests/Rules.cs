/*
 * Checks the rules the jobs depend on: kill quotas per level and species, unlocking, the
 * remaining-kills text, which animals get markers, season-dependent parents, boost, the eating
 * limit, bite timing, water, roaming and the next button. Several tests skip real play by writing
 * LevelManager fields directly, through reflection in the quota theory or through Complete for
 * level completion, then let a frame run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class Rules : Game
{
    [Theory]
    [InlineData(1, "rabbit", 3)]
    [InlineData(1, "duck", 0)]
    [InlineData(2, "duck", 2)]
    [InlineData(2, "boar", 2)]
    [InlineData(3, "rabbit", 2)]
    [InlineData(3, "boar", 3)]
    [InlineData(3, "duck", 0)]
    [InlineData(4, "chicken", 2)]
    [InlineData(4, "stag", 4)]
    [InlineData(5, "rabbit", 3)]
    [InlineData(5, "chicken", 2)]
    [InlineData(5, "boar", 2)]
    [InlineData(6, "rabbit", 3)]
    [InlineData(6, "chicken", 3)]
    [InlineData(6, "boar", 2)]
    [InlineData(6, "stag", 3)]
    public void Kills_count_up_to_what_the_level_asks_of_each_species(int level, string species, int asked)
    {
        PlayLevel(level);
        // The loop runs one pass beyond the quota. For level 1 rabbits, dead = 0, 1 and 2 each
        // count a kill, and dead = 3 counts none; with a quota of 0, the single pass counts none.
        for (int dead = 0; dead <= asked; dead++)
        {
            // Builds a field name such as rabbitdead; if no such public field exists, GetField
            // returns null, and SetValue throws.
            typeof(LevelManager).GetField(species + "dead").SetValue(Level, dead);
            Level.enemyskilled = 0;
            Level.checkValidKill(species);
            Assert.Equal(dead < asked ? 1 : 0, Level.enemyskilled);
        }
    }

    [Fact]
    public void Level_pages_unlock_up_to_saved_progress()
    {
        // The page index is the level minus one, so saved progress 3 unlocks page 2 and leaves
        // page 3 locked.
        PlayerPrefs.SetInt("levelno", 3);
        Do("wait 2.1", "call GUI levelselection", "call GUI next", "call GUI next");
        Assert.True(Gui.playimage.activeSelf);
        Assert.True(Obj("play 3").GetComponent<Button>().interactable);
        Do("call GUI next");
        Assert.True(Gui.lockimage.activeSelf);
        Assert.False(Obj("play 4").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Remaining_kills_lists_each_asked_species_less_its_dead()
    {
        PlayLevel(6);
        Hunt("chicken 1");
        Assert.Equal(1, Level.chickendead);
        // Level 6 asks for 3 chickens, so one kill shows 2; the entries run rabbits, boars,
        // chicken, stags.
        Assert.Equal("  Rabbits:\t3\t  Boars:\t2\t  Chicken:\t2\t  Stags:\t3", Gui.remainingkills.text);
    }

    [Fact]
    public void Markers_go_once_a_species_is_no_longer_wanted()
    {
        PlayLevel(3);
        Hunt("rabbit 1");
        Hunt("rabbit 2");
        // Hunt already ends with a one-second wait, and the extra 1.1 seconds lets the markers
        // update.
        Do("wait 1.1");
        Assert.Equal("Nest boar 1 boar 2 boar 3", Markers());
        // Rabbit 3 keeps living but loses its marker, because level 3's two rabbits are done.
        Assert.True(Obj("rabbit 3").activeSelf);
    }

    [Fact]
    public void Second_season_shows_and_hides_the_animals_parents()
    {
        PlayLevel(4);
        // Stag 5 is hidden through its inactive parent, while its own activeSelf stays true.
        Assert.False(Obj("stag 5 parent").activeSelf);
        Assert.True(Obj("stag 5").activeSelf);
        Assert.True(Obj("stag 1 parent").activeSelf);
        // Every active animal of an asked species gets a marker, so chicken 3 appears even though
        // only two chickens are asked; stag 5 does not.
        Assert.Equal("Nest chicken 1 chicken 2 chicken 3 stag 1 stag 2 stag 3 stag 4", Markers());
    }

    [Fact]
    public void Dive_drains_the_boost_and_refills_it_after()
    {
        PlayLevel(1);
        Do("call eagle Upyes", "axis Vertical 1", "wait 3", "call eagle Upno", "call eagle diveyes");
        float high = Eagle.transform.position.y;
        Do("wait 1");
        // One second of diving drains the boost from 1 to 0.75.
        Assert.Equal(0.75f, Eagle.boostslider.value, 2);
        Assert.True(Eagle.transform.position.y < high - 3);
        Assert.True(soundmanager.instanse.dive.isPlaying);
        Do("call eagle diveNo", "wait 2");
        // Two seconds after the dive ends, the boost is full again.
        Assert.Equal(1, Eagle.boostslider.value);
        Assert.False(soundmanager.instanse.dive.isPlaying);
    }

    [Fact]
    public void Eating_stops_at_eatlimit_and_uses_up_the_carcass()
    {
        PlayLevel(1);
        // The eating limit is lowered so that three seconds of eating reach it.
        Eagle.eatlimit = 0.1f;
        Do("call eagle grab");
        Eat(3);
        Assert.Equal(0.1f, Eagle.hungerslider.value, 2);
        // The == null check also holds for a destroyed object, through Object's equality rule.
        Assert.True(Obj("carcass") == null);
        Assert.False(Eagle.eatbtn.activeSelf);
        Assert.False(Eagle.dropbtn.activeSelf);
        // With no carcass left, eating again leaves hunger at the limit.
        Do("call eagle eatyes", "wait 1");
        Assert.Equal(0.1f, Eagle.hungerslider.value, 2);
    }

    [Fact]
    public void One_strike_a_press_and_two_seconds_between_bites()
    {
        PlayLevel(1);
        attackers rabbit = Obj("rabbit 1").GetComponent<attackers>();
        Eagle.transform.position = rabbit.transform.position + new Vector3(1, 0, 0);
        Do("wait 0.1", "call eagle Attack", "wait 0.5");
        // A single Attack press strikes once: the rabbit loses 20 per strike, and the eagle loses
        // 5 per bite.
        Assert.Equal(30, rabbit.attackerhealth);
        Assert.Equal(95, Eagle.health);
        // At 1.8 seconds after the first bite there has been no second bite.
        Do("wait 1.3");
        Assert.Equal(95, Eagle.health);
        // By 2.1 seconds after the first bite, the rabbit has bitten again, and the second press
        // strikes once more.
        Do("call eagle Attack", "wait 0.3");
        Assert.Equal(10, rabbit.attackerhealth);
        Assert.Equal(90, Eagle.health);
    }

    [Fact]
    public void Water_stops_the_descent_until_the_eagle_climbs()
    {
        PlayLevel(1);
        // The water message stops the descent, and the height then holds for a further second.
        Do("call eagle Upyes", "wait 2", "call eagle Upno", "send eagle OnControllerColliderHit water", "call eagle downyes", "wait 1");
        float height = Eagle.transform.position.y;
        Do("wait 1");
        Assert.Equal(height, Eagle.transform.position.y);
        // Climbing, even briefly, clears the water stop, and the next second of descent drops more
        // than 3.
        Do("call eagle Upyes", "call eagle Upno", "call eagle downyes", "wait 1");
        Assert.True(Eagle.transform.position.y < height - 3);
    }

    [Fact]
    public void Prey_roams_between_its_destinations()
    {
        PlayLevel(1);
        Transform rabbit = Obj("rabbit 1").transform;
        Do("wait 5");
        Vector3 first = rabbit.position;
        // A position sampled at 5 seconds differs from the one at 45 seconds, so the rabbit keeps
        // moving between its destinations.
        Do("wait 40");
        Assert.NotEqual(first, rabbit.position);
    }

    [Fact]
    public void Next_plays_the_following_level_and_is_hidden_after_the_last()
    {
        PlayerPrefs.SetInt("levelno", 4);
        // Level 5 is started directly, although saved progress is only 4.
        PlayLevel(5);
        // 7 is level 5's total quota: 3 rabbits, 2 chickens and 2 boars.
        Complete(7);
        Assert.True(Obj("next").activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("levelno"));
        Do("call GUI loadnextlevel", "wait 1.5");
        Assert.Equal(6, LevelManager.levelno);
        // 11 is level 6's total, 3 + 3 + 2 + 3; level 6 is the last level, so next stays hidden.
        Complete(11);
        Assert.False(Obj("next").activeSelf);
        Do("call GUI menu", "call GUI Play 1", "wait 1.5");
        Complete(3);
        Assert.True(Obj("next").activeSelf);
        // Completing level 6 did not raise the saved level to 7, and finishing level 1 later did
        // not lower it.
        Assert.Equal(6, PlayerPrefs.GetInt("levelno"));
    }

    static void Complete(int kills)
    {
        // Sets the kill total to the level's full quota and nearly fills hunger, so one frame
        // shows the completion panel.
        Level.enemyskilled = kills;
        Eagle.hungerslider.value = 0.95f;
        Do("wait 0.1");
        Assert.True(Gui.companel.activeSelf);
    }
}
