/*
 * Drives the game end to end through its scenes: each fact starts a fresh scene, sends input as
 * text commands such as "down", "up", "touch", "click", "toggle", "slide" and "wait" through
 * Program.Run, and then reads manager singletons, components and audio sources to check the
 * outcome. The static helpers hold the steps every fact shares: a fresh save folder and scene
 * load, a full key press, and lookups of scene objects by name, including inactive ones. Facts
 * that check persistence call SaveGame and then reload the same scene, so the restored values must
 * come from the saved data. Because the facts share static singletons and
 * Application.persistentDataPath, the assembly turns off parallel test runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays one part of the game through the example host's scene.
public class GameTests
{
    private const string level = "Whispering Meadows";
    /// <summary>
    /// Read through PlayerManager each time, so after a scene reload it returns the new player
    /// rather than a destroyed one.
    /// </summary>
    private static Player player => PlayerManager.instance.player;

    private static void NewGame(string _scene = level)
    {
        // A new random folder under the temp path for every new game, so data.json written by an
        // earlier fact never feeds a later load.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Scenes.Load(_scene);
    }

    private static void Press(string _path)
    {
        // A full press is a down command followed by an up command; facts that need a key held
        // send only "down".
        Program.Run("down " + _path);
        Program.Run("up " + _path);
    }

    /// <summary>
    /// Passing true includes inactive objects, so closed menus can be found; First throws if no
    /// component of that type has the name.
    /// </summary>
    private static T Find<T>(string _name) where T : Component => Object.FindObjectsOfType<T>(true).First(c => c.name == _name);
    private static bool Playing(string _source) => Find<AudioSource>(_source).isPlaying;
    private static bool Active(string _name) => Find<Transform>(_name).gameObject.activeSelf;
    private static string Label(string _name) => Find<TextMeshProUGUI>(_name).text;

    /// <summary>
    /// The lists are joined in a fixed order: current equipment, then unequipped equipment, then
    /// materials. For example, a picked-up Sword lands ahead of Iron Ore even though the ore was
    /// taken first.
    /// </summary>
    private static List<string> Items() => Inventory.instance.GetCurrentEquipmentList().Concat(Inventory.instance.GetEquipemntList())
        .Concat(Inventory.instance.GetMaterialList()).Select(i => i.data.itemName).ToList();

    [Fact]
    public void SceneAudio()
    {
        NewGame("Castle Mystery");
        // The loaded scene sets the background music and footstep indices that the audio sources
        // below rely on.
        Assert.Equal(2, AudioManager.instance.bgmIndex);
        Assert.Equal(6, AudioManager.instance.footSoundIndex);
        AudioManager.instance.playAmbinet = true;
        // With ambient enabled, the failed music should replace "BGM 2" while "Ambient 1" keeps
        // playing.
        AudioManager.instance.PlayFailedBGM();
        Scenes.Wait(0);
        Assert.True(Playing("Ambient 1"));
        Assert.True(Playing("Failed BGM"));
        Assert.False(Playing("BGM 2"));

        // ReturnBGM swaps back: "BGM 2" resumes and the failed music stops.
        AudioManager.instance.ReturnBGM();
        Scenes.Wait(0);
        Assert.True(Playing("BGM 2"));
        Assert.False(Playing("Failed BGM"));

        // Loading the menu scene must start its own track, "BGM 0".
        NewGame("Main Menu");
        Assert.True(Playing("BGM 0"));
    }

    [Fact]
    public void SoundEffectsFadeWithDistance()
    {
        NewGame();
        Transform far = new GameObject("Far").transform;
        far.position = new Vector3(100, 0);
        Transform near = new GameObject("Near").transform;
        near.position = new Vector3(7.5f, 0);
        // The far object is 100 units out and its effect stays silent; the near one at x 7.5 plays
        // at half volume.
        AudioManager.instance.PlaySFX(3, far);
        AudioManager.instance.PlaySFX(4, near);
        Assert.False(Playing("SFX 3"));
        Assert.True(Playing("SFX 4"));
        Assert.Equal(0.5f, Find<AudioSource>("SFX 4").volume, 3);
    }

    [Fact]
    public void EquipmentEffectCooldowns()
    {
        NewGame();
        EquipmentEffectCooldownInfo info = new EquipmentEffectCooldownInfo
        { equipment = (ItemDataEquipment)Scenes.Item("Ring", true), itemEffect = new ItemEffect(), cooldown = 1 };
        EffectCoolDownManager.instance.StartCooldown(info);
        info.cooldown = 5;
        EffectCoolDownManager.instance.StartCooldown(info); // the same pair: ignored
        Assert.False(EffectCoolDownManager.instance.IsCooldownComplete(info));
        // Waiting 1.1 seconds passes the first cooldown of 1. If the second call had restarted it
        // with 5, the pair would still be cooling down here.
        Scenes.Wait(1.1f);
        Assert.True(EffectCoolDownManager.instance.IsCooldownComplete(info));
    }

    [Fact]
    public void KilledEnemiesStayGone()
    {
        NewGame();
        // Marks the first enemy as gone, then lets a frame pass before saving so the change is in
        // the data that gets written.
        Find<Enemy>("Enemy 0").SetEnemyNotExit();
        Scenes.Wait(0);
        SaveManager.instance.SaveGame();
        Scenes.Load(level);
        // After the reload only the second enemy is spawned, and the manager's id list holds just
        // its id.
        Assert.Equal(new[] { "Enemy 1" }, Object.FindObjectsOfType<Enemy>().Select(e => e.name));
        Assert.Equal(new[] { "enemy-1" }, EnemyManager.instance.currentEnemyIds);
    }

    [Fact]
    public void RestartAfterFailure()
    {
        NewGame();
        // A lost-soul record in this scene at x 4 should come back as a soul object holding 10
        // after the restart.
        GameManager.instance.lostSoulAmount = 10;
        GameManager.instance.lostSoulSceneName = level;
        GameManager.instance.lostSoulPosition = new Vector2(4, 0);
        Find<Candle>("Candle 1").CandleActivate(); // x 25; Candle 0 at x 10 is nearer but not sparked
        Find<Candle>("Candle 2").CandleActivate(); // x 40
        // The player at x 12 is 13 units from Candle 1 (x 25) and 28 from Candle 2 (x 40), so the
        // restart puts the player at 25.
        player.transform.position = new Vector3(12, 0);
        player.stats.isDead = true;
        UI.instance.isFailedMessageCompleted = true;
        // With the failure message done, pressing enter revives the player, moves them and
        // restarts this scene's music, "BGM 1".
        Press("<Keyboard>/enter");

        Assert.False(player.stats.isDead);
        Assert.Equal(25, player.transform.position.x);
        SoulController soul = Object.FindObjectsOfType<SoulController>().Single();
        Assert.Equal(10, soul.soulAmount);
        Assert.Equal(4, soul.transform.position.x);
        Assert.True(Playing("BGM 1"));
    }

    [Fact]
    public void WorldStateIsSavedAndRestored()
    {
        NewGame();
        Find<Candle>("Candle 1").CandleActivate();
        Find<Chest>("Chest").ChestOpened();
        Find<NPC>("NPC").SetHasTalked();
        GameManager.instance.lostSoulAmount = 7;
        GameManager.instance.lostSoulSceneName = level;
        SaveManager.instance.SaveGame();
        Scenes.Load(level);

        // Only Candle 1 was lit before saving, so it alone comes back sparked.
        Assert.Equal(new[] { false, true, false }, Object.FindObjectsOfType<Candle>().Select(c => c.isSparked));
        Assert.True(Find<Chest>("Chest").isOpened);
        Assert.True(Find<NPC>("NPC").hasTalked);
        Assert.Equal(7, Object.FindObjectsOfType<SoulController>().Single().soulAmount);

        // A second copy of each manager awakes beside the first: the newcomer takes over.
        foreach (MonoBehaviour manager in new MonoBehaviour[] { SaveManager.instance, GameManager.instance, EnemyManager.instance,
            EffectCoolDownManager.instance, Inventory.instance, PlayerManager.instance, NaturalManager.instance, AudioManager.instance,
            InputManager.instance, Talk_UI.instance, UI.instance })
        {
            GameObject copy = Object.Instantiate(manager.gameObject, new Vector3(), Quaternion.identity);
            // Reads each type's public static "instance" field by reflection and checks that it
            // now points at the copy.
            Assert.Same(copy, ((MonoBehaviour)manager.GetType().GetField("instance").GetValue(null)).gameObject);
        }
    }

    [Fact]
    public void PlayerInput()
    {
        NewGame();
        // Holding a without releasing it gives -1 on the x axis; releasing brings it back to 0.
        Program.Run("down <Keyboard>/a");
        Assert.Equal(-1, player.xInput);
        Program.Run("up <Keyboard>/a");
        Assert.Equal(0, player.xInput);
        Press("<Keyboard>/s");
        Assert.Equal(player.keepDownState, player.stateMachine.currentState);
        Press("<Keyboard>/space");
        Assert.Equal(player.jumpState, player.stateMachine.currentState);

        // With keep-down set, a jump must set the vertical speed to 12 and leave no jumps
        // remaining.
        player.isKeepDown = true; // the grounded keep-down jump
        Press("<Keyboard>/space");
        Assert.Equal(12, player.rb.velocity.y);
        Assert.Equal(0, player.jumpRestTimes);
        player.isKeepDown = false;

        // These are only pressed, never released, so all four input flags are still set when
        // checked together.
        Program.Run("down <Mouse>/leftButton");
        Program.Run("down <Mouse>/rightButton");
        Program.Run("down <Keyboard>/q");
        Assert.True(player.attackInput && player.swordThrowInput && player.aimInput && player.parryInput);
        Press("<Keyboard>/leftShift");
        Assert.Equal(player.dashState, player.stateMachine.currentState);
        Assert.Equal(1, player.dashDiraction);

        player.stateMachine.ChangeState(player.jumpState);
        // With the dash type set to None, shift must leave the jump state in place even after 1.1
        // seconds have passed.
        player.skill.dash.dashType = DashType.None;
        Scenes.Wait(1.1f);
        Press("<Keyboard>/leftShift");
        Assert.Equal(player.jumpState, player.stateMachine.currentState);

        // While the game is paused, movement keys are ignored and the x axis stays 0.
        UI.instance.isGamePaused = true;
        Program.Run("down <Keyboard>/d");
        Assert.Equal(0, player.xInput);
    }

    [Fact]
    public void SkillsAndFlask()
    {
        NewGame();
        // f casts the crystal skill, so it is no longer ready and its sound plays.
        Press("<Keyboard>/f");
        Assert.False(player.skill.crystal.SkillReady());
        Assert.True(Playing("SFX 14"));
        Press("<Keyboard>/r");
        Assert.Equal(player.blackholeState, player.stateMachine.currentState);

        int flaskUses = 0;
        // The hook counts flask uses, so a refused second press shows up as a count of 1.
        Inventory.instance.onFlaskUse = () => flaskUses++;
        player.isEquippedFlask = true;
        Press("<Keyboard>/1");
        Press("<Keyboard>/1"); // cooling down: refused
        Assert.Equal(1, flaskUses);
        // The flask cooldown starts at 5 and has only just begun to count down, so the timer sits
        // between 4.9 and 5.
        Assert.InRange(player.flaskCooldownTimer, 4.9f, 5f);
        Assert.Equal("Both", Find<Animator>("Flask Effect").playingState);
        Assert.True(Playing("SFX 12"));
    }

    [Fact]
    public void MenuKeysAndFlags()
    {
        NewGame();
        // c opens the character menu and pauses the game; b then swaps it for the craft menu, and
        // a second b closes that menu and unpauses.
        Press("<Keyboard>/c");
        Assert.True(Active("characterUI") && UI.instance.isGamePaused);
        Press("<Keyboard>/b");
        Assert.True(Active("craftUI") && !Active("characterUI"));
        Press("<Keyboard>/b");
        Assert.False(Active("craftUI") || UI.instance.isGamePaused);

        foreach (string key in new[] { "e", "u", "g", "z" }) Program.Run("down <Keyboard>/" + key);
        Assert.True(UI.instance.interactInput && UI.instance.shoppingInput && UI.instance.throwModuleInput && Talk_UI.instance.changeLineInput);
        UI.instance.isFailedMessageCompleted = true;
        // Enter clears the finished-message flag.
        Press("<Keyboard>/enter");
        Assert.False(UI.instance.isFailedMessageCompleted);
    }

    [Fact]
    public void ItemsArePickedUp()
    {
        NewGame();
        // A dead player picks up nothing when touching the ore.
        player.stats.isDead = true;
        Program.Run("touch Iron Ore");
        Assert.Empty(Items());
        player.stats.isDead = false;
        Program.Run("touch Iron Ore");
        Assert.Equal(new[] { "Iron Ore" }, Items());
        Assert.Empty(Object.FindObjectsOfType<ItemObject>());

        player.GetComponent<PlayerItemDrop>().DropItemInfrontOfPlayer(Scenes.Item("Sword", true));
        Program.Run("touch Drop(Clone)"); // just dropped: ignored
        Assert.Single(Items());
        // After 1.1 seconds the fresh drop can be picked up.
        Program.Run("wait 1.1");
        Program.Run("touch Drop(Clone)");
        Assert.Equal(new[] { "Sword", "Iron Ore" }, Items());
    }

    [Fact]
    public void MainMenuBackgroundScrollsAndWraps()
    {
        NewGame("Main Menu");
        Transform background = Find<Transform>("Background");
        // After 1 second at 240 units a second the background is near x -240. After 8.1 seconds in
        // all it has moved 1944 units; past the 1920 wrap that leaves about -24.
        Scenes.Wait(1);
        Assert.InRange(background.position.x, -250, -230);
        Scenes.Wait(7.1f); // 1920 at 240 a second: wrapped after 8 seconds
        Assert.InRange(background.position.x, -100, -1);
    }

    [Fact]
    public void ElementalMastery()
    {
        NewGame();
        // Adding 5 mastery raises elemental damage by 5, and removing 5 brings it back to 0.
        NaturalManager.instance.AddElementalMastery(5);
        Assert.Equal(5, NaturalManager.instance.naturalStats.damage.GetValue());
        NaturalManager.instance.RemoveElementalMastery(5);
        Assert.Equal(0, NaturalManager.instance.naturalStats.damage.GetValue());
    }

    [Fact]
    public void PlayerDropsItems()
    {
        NewGame();
        ItemData sword = Scenes.Item("Sword", true);
        Inventory.instance.AddItem(sword);
        Inventory.instance.AddItem(Scenes.Item("Shield", true));
        Inventory.instance.AddItem(Scenes.Item("Ore", false));
        Inventory.instance.EquipItem(sword);
        PlayerItemDrop drop = player.GetComponent<PlayerItemDrop>();
        string[] chances = { "chance2LooseCurrentEquipment", "chance2LooseEquipment", "chance2LooseMaterial" };

        // Writes each named drop-chance field. At -1 no item is lost, so all three stay.
        foreach (string chance in chances) Scenes.Set(drop, chance, -1f);
        drop.GenerateDrop();
        Assert.Equal(3, Items().Count);
        // At 100 every item is lost: the inventory empties and three drop objects appear in the
        // scene.
        foreach (string chance in chances) Scenes.Set(drop, chance, 100f);
        drop.GenerateDrop();
        Assert.Empty(Items());
        Assert.Equal(3, Object.FindObjectsOfType<ItemObject>().Count(i => i.name == "Drop(Clone)"));

        drop.DropItemInfrontOfPlayer(sword);
        // The dropped sword is thrown with a positive horizontal speed between 5 and 7.
        Assert.InRange(Object.FindObjectsOfType<Rigidbody2D>().Last().velocity.x, 5, 7);
    }

    [Fact]
    public void ShopGoodsList()
    {
        NewGame();
        Program.Run("click GoodsList_UI SetupGoodsList");
        // Running the setup twice must not stack slots: the check below expects only three.
        Program.Run("click GoodsList_UI SetupGoodsList"); // the old slots go
        Transform slots = Find<Transform>("Goods Slots");
        Assert.Equal(new[] { "Sword", "Shield", "Flask" }, Enumerable.Range(0, slots.childCount).Select(i => slots.GetChild(i).GetComponent<TextMeshProUGUI>().text));
        // The goods window opens on the first item, and the reminder stays hidden while goods
        // exist.
        Assert.Equal("Sword", Label("Goods Window"));
        Assert.False(Active("Remind Message"));

        // With an empty goods list, setup clears every slot and shows the reminder.
        Scenes.Set(Find<GoodsList_UI>("Goods List"), "goods", new List<ItemData>());
        Program.Run("click GoodsList_UI SetupGoodsList");
        Assert.True(Active("Remind Message"));
        Assert.Equal(0, slots.childCount);
    }

    [Fact]
    public void KeyRebinding()
    {
        NewGame();
        Options_UI options = Find<Options_UI>("optionsUI");
        int skillKeyUpdates = 0;
        // Counts calls to the skill key map hook; one rebind of a skill key triggers exactly one.
        options.updateSkillKeyMap = () => skillKeyUpdates++;
        Assert.Equal("[ SPACE ]", Label("jumpActionText"));
        // Escape opens the options menu before any rebinding; later presses close it so gameplay
        // keys reach the player.
        Press("<Keyboard>/escape");

        Program.Run("click Options_UI DashSkillRebinding");
        // While it listens for a new key, the label reads "Waiting...".
        Assert.Equal("Waiting...", Label("dashSkillActionText"));
        Press("<Keyboard>/p");
        Assert.Equal("[ P ]", Label("dashSkillActionText"));
        Assert.Equal("<Keyboard>/p", options.keyBindings.dashSkillKey);
        Assert.Equal(1, skillKeyUpdates);
        Program.Run("click Options_UI DashSkillRebinding");
        Press("<Keyboard>/escape"); // cancel: the key it had stays
        Assert.Equal("[ P ]", Label("dashSkillActionText"));
        Assert.Equal("<Keyboard>/p", options.keyBindings.dashSkillKey);

        Program.Run("click Options_UI JumpRebinding");
        // The jump binding keeps SPACE, and its label does not change.
        Press("<Keyboard>/k"); // the skill tree key: refused
        Assert.Equal("[ SPACE ]", Label("jumpActionText"));
        Program.Run("click Options_UI JumpRebinding");
        Press("<Keyboard>/w");
        Assert.Equal("<Keyboard>/w", options.keyBindings.jumpKey);

        SaveManager.instance.SaveGame();
        Scenes.Load(level);
        // After the save and reload, the jump binding is W: the label shows it and pressing w
        // jumps.
        Assert.Equal("[ W ]", Label("jumpActionText"));
        Press("<Keyboard>/w");
        Assert.Equal(player.jumpState, player.stateMachine.currentState);

        Press("<Keyboard>/escape");
        Program.Run("click Options_UI MoveLeftRebinding");
        // The move-left binding keeps its key.
        Press("<Keyboard>/k"); // refused: the move keys stay apart
        Program.Run("click Options_UI SwordThrowSkillRebinding");
        Press("<Keyboard>/t");
        Program.Run("click Options_UI SwordThrowSkillRebinding");
        Press("<Keyboard>/k"); // refused: aim keeps the sword throw key
        Press("<Keyboard>/escape");
        Program.Run("down <Keyboard>/d");
        Program.Run("down <Keyboard>/t");
        // d still moves right, and t, the new sword throw key, also sets the aim input.
        Assert.Equal(1, player.xInput);
        Assert.True(player.aimInput);
        Program.Run("up <Keyboard>/t");
        Press("<Keyboard>/escape");
        Program.Run("click Options_UI SwordThrowSkillRebinding");
        Press("<Keyboard>/escape"); // cancel: aim keeps the sword throw key too
        Press("<Keyboard>/escape");
        // After the cancelled rebind, t still sets the aim input.
        Program.Run("down <Keyboard>/t");
        Assert.True(player.aimInput);
    }

    [Fact]
    public void AimAndHealthBarToggles()
    {
        NewGame();
        Press("<Keyboard>/escape");
        // Turning the mouse toggle on sets mouseUse on the options menu.
        Program.Run("toggle Mouse Toggle");
        Assert.True(Find<Options_UI>("optionsUI").mouseUse);

        Program.Run("toggle Health Bar Toggle"); // on when loaded
        Assert.False(Active("Health Bar"));
        // While the player is killing, turning the toggle back on leaves the bar hidden. The next
        // two toggles, with killing cleared, turn it off and on, and the bar shows.
        player.isKilling = true;
        Program.Run("toggle Health Bar Toggle");
        Assert.False(Active("Health Bar"));
        player.isKilling = false;
        Program.Run("toggle Health Bar Toggle");
        Program.Run("toggle Health Bar Toggle");
        Assert.True(Active("Health Bar"));
    }

    [Fact]
    public void OptionsAndVolumeAreSaved()
    {
        NewGame();
        Press("<Keyboard>/escape");
        // A slider value of 0.5 becomes log10(0.5) × 30, about -9.03, on the mixer's SFX
        // parameter.
        Program.Run("slide SFX Slider 0.5");
        Program.Run("toggle Mouse Toggle");
        Scenes.mixer.GetFloat("SFX", out float sfx);
        Assert.Equal(Mathf.Log10(0.5f) * 30, sfx, 3);
        SaveManager.instance.SaveGame();
        Scenes.Load(level);

        // After the reload the slider, the toggle and the mixer all come back from the save. BGM
        // was never moved, so it stays at 0.
        Assert.Equal(0.5f, Find<Slider>("SFX Slider").value);
        Assert.True(Find<Toggle>("Mouse Toggle").isOn && Find<Options_UI>("optionsUI").mouseUse);
        Scenes.mixer.GetFloat("SFX", out sfx);
        Scenes.mixer.GetFloat("BGM", out float bgm);
        Assert.Equal(Mathf.Log10(0.5f) * 30, sfx, 3);
        Assert.Equal(0, bgm);
    }

    [Fact]
    public void SaveAndReturnToMainMenu()
    {
        NewGame();
        Press("<Keyboard>/escape");
        // Saving from the options menu writes data.json into this fact's folder and loads the main
        // menu, which plays "BGM 0".
        Program.Run("click Options_UI SaveTheGame");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "data.json")));
        Assert.True(Playing("BGM 0"));
    }
}
