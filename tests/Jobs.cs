/*
 * Plays the example through each player-facing feature using Game's helpers, then checks the
 * active scene, PlayerPrefs, GUI objects, component state and captured console output. Every test
 * gets a fresh Game, so the example is reloaded against its own empty temporary prefs file, and
 * the waits count from that start. Command strings go to Program.Execute through Do. Several waits
 * are placed just either side of a threshold the assertions depend on: at 2.9 seconds the
 * game-over panel is still hidden, and by 3.1 it shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game.</summary>
public class Jobs : Game
{
    [Fact]
    public void splash_then_main_menu()
    {
        // 2.1 seconds is also the wait Game.PlayLevel uses to pass the splash into the menu scene.
        Do("wait 2.1");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        // The prefs file starts empty, so both 1s come from the example's own first start.
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        // A splash at zero alpha that no longer takes raycasts has faded out and stops blocking
        // clicks on the menu beneath it.
        Assert.Equal(0, Gui.splash.alpha);
        Assert.False(Gui.splash.raycastTarget);
        Assert.True(Gui.mainpanel.activeSelf);
        // Reaching the menu is enough to request an interstitial.
        Assert.Contains("Ads: interstitial", output.ToString());
    }

    [Fact]
    public void sound_off_is_saved_and_mutes_every_game_sound()
    {
        // setting toggles the panel: this first call opens it, and the second call below closes
        // it.
        Do("call GUI setting");
        Assert.True(Gui.settingpanel.activeSelf);
        Do("call GUI Soundoff", "call GUI setting");
        Assert.False(Gui.settingpanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(Color.white, Gui.soundon.GetComponent<Image>().color);
        PlayLevel(1);
        // The attack is started while sound is off, so the next check shows that sounds are muted
        // rather than stopped.
        Do("call eagle Attack");
        AudioSource[] sounds = Obj("soundmanager").GetComponents<AudioSource>();
        Assert.All(sounds, s => Assert.True(s.mute));
        Assert.True(soundmanager.instanse.background.isPlaying && soundmanager.instanse.eagleattack.isPlaying);
        // The short wait gives the example a frame to apply the new setting before the sources are
        // checked.
        Do("call GUI Soundon", "wait 0.1");
        Assert.All(sounds, s => Assert.False(s.mute));
    }

    [Fact]
    public void level_selection_pages_seasons_and_back()
    {
        Do("wait 2.1", "call GUI levelselection");
        Assert.True(Gui.levelpanel.activeSelf);
        // With levelno at 1, the page for level 2 (index 1) shows the lock, and its play button
        // cannot be pressed.
        Do("call GUI next");
        Assert.True(Gui.levels[1].activeSelf);
        Assert.False(Gui.levels[0].activeSelf);
        Assert.True(Gui.lockimage.activeSelf);
        Assert.False(Obj("play 2").GetComponent<Button>().interactable);
        // Page 1 still uses the first season's background.
        Assert.Equal(Gui.seasons[0], Gui.levelpanel.GetComponent<Image>().sprite);
        Do("call GUI next", "call GUI next");
        // Page 3, which holds level 4, switches to the second season's background.
        Assert.Equal(Gui.seasons[1], Gui.levelpanel.GetComponent<Image>().sprite);
        // previous steps back one page, from 3 to 2.
        Do("call GUI previous");
        Assert.True(Gui.levels[2].activeSelf);
        Do("call GUI back");
        Assert.True(Gui.mainpanel.activeSelf);
        Assert.False(Gui.levelpanel.activeSelf);
    }

    [Fact]
    public void play_level_3()
    {
        Do("wait 2.1", "call GUI Play 3");
        // The loading screen shows at once and stays up until the 1.5 second wait has passed.
        Assert.True(Gui.loadingscreen.activeSelf);
        Do("wait 1.5");
        Assert.Equal("environment 1", SceneManager.GetActiveScene().name);
        Assert.False(Gui.loadingscreen.activeSelf);
        // Objective sprites are indexed by level minus one, so level 3 uses entry 2.
        Assert.Equal(Level.objectiveEnable[2], Gui.objectives[0].GetComponent<Image>().sprite);
        Assert.True(Level.description.gameObject.activeSelf);
        Assert.Equal("2 rabbits \n3 boars", Level.description.text);
        // Each entry is two spaces, the species, a colon, a tab and the count, with a tab between
        // entries.
        Assert.Equal("  Rabbits:\t2\t  Boars:\t3", Gui.remainingkills.text);
        // Level 3 holds four boars but asks for only three; the minimap test shows boar 4
        // inactive.
        Assert.Equal(4, Level.boar.Length);
        // The description is still visible 1.5 seconds after Play and is gone 3.5 seconds later.
        Do("wait 3.5");
        Assert.False(Level.description.gameObject.activeSelf);
    }

    [Fact]
    public void climb_to_maxheight_then_descend_and_land()
    {
        PlayLevel(1);
        // Twelve seconds of climbing while moving forward reaches a ceiling of about 40, because
        // the height stops rising there.
        Do("call eagle Upyes", "axis Vertical 1", "wait 12");
        float top = Eagle.transform.position.y;
        Assert.InRange(top, 39, 41);
        Assert.True(soundmanager.instanse.flapping.isPlaying);
        // Another twelve seconds of descent is enough to go from the ceiling to the ground at
        // exactly 0.
        Do("call eagle Upno", "call eagle downyes", "wait 12");
        Assert.Equal(0, Eagle.transform.position.y);
        Assert.True(Eagle.GetComponent<CharacterController>().isGrounded);
        Assert.Equal(true, Obj("model").GetComponent<Animator>().parameters["Landing"]);
    }

    [Fact]
    public void hunt_a_rabbit_that_fights_back()
    {
        PlayLevel(1);
        // Three strikes kill a rabbit, and its attackers component is then switched off.
        Hunt("rabbit 1");
        Assert.False(Obj("rabbit 1").GetComponent<attackers>().enabled);
        Assert.Equal(1, Level.rabbitdead);
        Assert.Equal(1, Level.enemyskilled);
        // Level 1 asks for three rabbits, so one kill leaves 3 - 1 = 2.
        Assert.Equal("  Rabbits:\t2", Gui.remainingkills.text);
        // The rabbit bites back during the strikes, and the health slider mirrors the health
        // value.
        Assert.True(Eagle.health < 100);
        Assert.Equal(Eagle.health, Eagle.healthslider.value);
    }

    [Fact]
    public void grab_carry_drop_and_nest_buttons()
    {
        PlayLevel(1);
        // In level 1 a carcass is in reach at the start, so grab takes it without a hunt.
        Do("call eagle grab", "call eagle Upyes", "wait 1");
        GameObject carcass = Obj("carcass");
        Assert.True(carcass.GetComponent<Rigidbody>().isKinematic);
        // While the carcass is carried, it is kinematic, and its second box collider (index 1) is
        // off.
        Assert.False(carcass.GetComponents<BoxCollider>()[1].enabled);
        // A carried carcass hangs 0.2 below the carry bone, compared to three decimal places.
        Assert.Equal(Eagle.carrybone.transform.position.y - 0.2f, carcass.transform.position.y, 3);
        Assert.False(Eagle.grabbtn.activeSelf);
        Assert.True(Eagle.dropbtn.activeSelf);
        // Inside the nest the drop button gives way to the eat button, and leaving the nest swaps
        // them back.
        Do("send Nest OnTriggerEnter eagle");
        Assert.True(Eagle.eatbtn.activeSelf);
        Assert.False(Eagle.dropbtn.activeSelf);
        Do("send Nest OnTriggerExit eagle");
        Assert.False(Eagle.eatbtn.activeSelf);
        Assert.True(Eagle.dropbtn.activeSelf);
        Do("call eagle drop");
        Assert.False(carcass.GetComponent<Rigidbody>().isKinematic);
        Assert.True(carcass.GetComponents<BoxCollider>()[1].enabled);
        Assert.False(Eagle.dropbtn.activeSelf);
    }

    [Fact]
    public void complete_level_1_and_play_the_next()
    {
        PlayLevel(1);
        // Three rabbits meet level 1's whole quota.
        foreach (string rabbit in new[] { "rabbit 1", "rabbit 2", "rabbit 3" }) Hunt(rabbit);
        Do("wait 0.1");
        Assert.True(Level.lastobj.activeSelf);
        // The final objective shows once the quota is met, and 20 seconds of eating in the nest
        // finishes the level.
        Eat(20);
        Assert.Equal(0, Level.lastobj.GetComponent<Text>().alpha);
        Assert.True(Gui.companel.activeSelf);
        Assert.True(Obj("next").activeSelf);
        // The completion panel freezes time, and finishing level 1 saves 2 as the highest level
        // reached.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("levelno"));
        Do("call GUI loadnextlevel", "wait 1.5");
        Assert.Equal(2, LevelManager.levelno);
        Assert.False(Gui.companel.activeSelf);
        // Level 2 asks for ducks and boars only; an entry after the rabbits' position carries a
        // leading tab, so the text starts with one.
        Assert.Equal("\t  Ducks:\t2\t  Boars:\t2", Gui.remainingkills.text);
    }

    [Fact]
    public void death_shows_game_over_once_and_restart_plays_again()
    {
        PlayLevel(1);
        // Damage 100 kills the eagle; the gameplay panel is already hidden before the game-over
        // panel appears between 2.9 and 3.1 seconds.
        Do("call eagle Damage 100", "wait 2.9");
        Assert.False(Gui.gameoverpanel.activeSelf);
        Assert.False(Gui.gameplaypanel.activeSelf);
        Do("wait 0.2");
        Assert.True(Gui.gameoverpanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // restart reloads the same environment scene with full health, and the game-over panel is
        // hidden.
        Do("call GUI restart", "wait 5");
        Assert.False(Gui.gameoverpanel.activeSelf);
        Assert.Equal(100, Eagle.health);
        Assert.Equal("environment 1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void pause_resume_and_menu()
    {
        PlayLevel(1);
        // Forward input stays held while paused, so an unchanged position after one second shows
        // that time has stopped.
        Do("axis Vertical 1", "call GUI pause");
        Vector3 at = Eagle.transform.position;
        Do("wait 1");
        Assert.True(Gui.pausepanel.activeSelf);
        Assert.Equal(at, Eagle.transform.position);
        Do("call GUI resume", "wait 1");
        Assert.False(Gui.pausepanel.activeSelf);
        Assert.NotEqual(at, Eagle.transform.position);
        // Going to the menu from pause must also set timeScale back to 1, or the menu would stay
        // frozen.
        Do("call GUI pause", "call GUI menu", "wait 0.1");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.True(Gui.mainpanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void minimap_marks_nearby_wanted_animals_and_follows_the_eagle()
    {
        PlayLevel(3);
        // Markers are the nest plus the active animals of each species the level asks for.
        Assert.Equal("Nest rabbit 1 rabbit 2 rabbit 3 boar 1 boar 2 boar 3", Markers());
        Assert.False(Obj("boar 4").activeSelf);
        // Duck 1 is active but has no marker, because level 3 asks for no ducks.
        Assert.True(Obj("duck 1").activeSelf);
        Do("call eagle Upyes", "axis Vertical 1", "wait 1");
        Vector3 eagle = Eagle.transform.position;
        // The map camera keeps the eagle's ground position at a fixed height of 50.
        Assert.Equal(new Vector3(eagle.x, 50, eagle.z), Obj("map camera").transform.position);
        // The nest marker is placed at minus the eagle's ground x and z; an eagle at (3, 10, 4)
        // puts it at (-3, -4, 0).
        Assert.Equal(new Vector3(-eagle.x, -eagle.z, 0), Obj("Nest marker").transform.localPosition);
        Do("call GUI mapbtn");
        Assert.True(Gui.mappanel.activeSelf);
    }

    [Fact]
    public void chase_camera_orbits_on_touch_and_swings_back_behind()
    {
        PlayLevel(1);
        SmoothFollow follow = Obj("Main Camera").GetComponent<SmoothFollow>();
        // The touch axes orbit the camera by 5 to 15 degrees in one second, at a height of 2.5.
        Do("axis Horizontalt 1", "axis Verticalt 1", "wait 1");
        Assert.False(follow.resetcord);
        Assert.InRange(follow.transform.eulerAngles.y, 5, 15);
        Assert.Equal(2.5f, follow.height, 2);
        // 2.5 seconds after the touch is released, the camera has not yet swung back.
        Do("axis Horizontalt 0", "axis Verticalt 0", "call eagle Upyes", "axis Vertical 1", "wait 2.5");
        Assert.False(follow.resetcord);
        // By 10.5 seconds after release the camera is reset: within 1 unit of the point 10 units
        // behind the eagle on the ground plane, and 1 to 3 units above it.
        Do("wait 8");
        Assert.True(follow.resetcord);
        Vector3 behind = Eagle.transform.position - Eagle.transform.forward * 10, at = follow.transform.position;
        Assert.True(Vector3.Distance(new Vector3(behind.x, 0, behind.z), new Vector3(at.x, 0, at.z)) < 1);
        Assert.InRange(at.y - Eagle.transform.position.y, 1, 3);
    }

    [Fact]
    public void ads_banner_interstitial_and_test_menu()
    {
        Adsapi ads = Obj("Adsapi").GetComponent<Adsapi>();
        // Both flags are set before the first frame, so even the first banner uses them.
        ads.BannerOnTop = true;
        ads.SmartBanner = true;
        Do("wait 0.1", "call Adsapi HideBanner", "call Adsapi ShowBanner", "gui Show Test", "gui Show Ad");
        // Only 0.1 seconds pass, before the splash ends, so the menu's own interstitial never
        // comes; the last line comes from the Ad button.
        Assert.Equal(new[] { "Ads: SDK started for YOUR_HEYZAP_PUBLISHER_ID", "Ads: SMART_BANNER banner at the top", "Ads: banner hidden",
            "Ads: SMART_BANNER banner at the top", "Ads: mediation test suite", "Ads: interstitial" }, output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void links_open_their_addresses_and_exit_quits()
    {
        // More and Rateus open fixed store addresses, freeDownload opens its argument, and Exit
        // sets Engine.quit.
        Do("wait 2.1", "call GUI More", "call GUI Rateus", "call GUI freeDownload https://example.org/game", "call GUI Exit");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Games+Studio", output.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.examplegamesstudio.ultimate.eagle.simulator3d", output.ToString());
        Assert.Contains("OpenURL https://example.org/game", output.ToString());
        Assert.True(Engine.quit);
    }

    [Fact]
    public void eagle_colour_sets_feather_and_base_textures()
    {
        // Index 2 selects the feather texture for material 0 and the base texture for material 1.
        Do("call GUI setColor 2");
        Assert.Equal(Gui.birdfeathure[2], Gui.birdMaterial[0].mainTexture);
        Assert.Equal(Gui.birdbase[2], Gui.birdMaterial[1].mainTexture);
    }
}
