/*
 * Each test plays a battle with fixed outcomes: Deal renames every card, and pinning a min and max
 * range to one value makes Enemy's Random.Range(min, max + 1) return that value. Play,
 * SceneManager, Input and Time are static, so every test starts with Play.Open, which swaps in a
 * newly built object list when its frame ends. Play.Screen is then read to check results.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

//Each test opens a scene of the start's build list and plays it through the start's typed commands.
public class GameTests
{
    //Names every card of the deck, so that the six flipped give that action six times.
    static void Deal(string cardName)
    {
        // Reads all root objects rather than Play's active-only list, so deactivated cards are
        // renamed too. It must run after Play.Open has built the deck.
        foreach (Card card in SceneManager.GetActiveScene().GetRootGameObjects().Select(o => o.GetComponent<Card>()).Where(c => c != null))
        {
            card.cardName = cardName;
        }
    }

    static void FlipSixCards()
    {
        // Each Run clicks the k-th active card by x position, then runs about 300 frames of 0.1
        // seconds.
        for (int k = 1; k <= 6; k++)
        {
            Play.Run("card " + k);
        }
    }

    //One turn: six cards flipped, the action's key and Y; returns the screen once both sides acted, then a key goes on.
    static string Turn(string key)
    {
        FlipSixCards();
        Play.Run(key);
        string screen = Play.Run("y");
        // "go" matches no command, so it falls to the default arm and sends Space, which makes
        // Input.anyKeyDown true.
        Play.Run("go");
        return screen;
    }

    [Fact]
    public void TitleScreensLeadToTheFirstBattleAndBack()
    {
        Assert.StartsWith("== Title ==", Play.Open(0));
        Assert.StartsWith("== Instruction ==", Play.Run("start"));
        Assert.StartsWith("== Stage ==", Play.Run("start"));
        // EndScreen is built by TitleScene too, so the same "start" command drives it.
        Play.Open(6);
        Assert.StartsWith("== Title ==", Play.Run("start"));
    }

    [Fact]
    public void SixClickedCardsMakeTheMenuAndTheOthersLeave()
    {
        Play.Open(3);
        // Battle places card i at x = i. Asserting that the order differs shows the positions
        // changed during the opening frames, so "card k" follows the new layout, not deck order.
        Assert.NotEqual(Enumerable.Range(0, 12).Select(x => (float)x), SceneManager.GetActiveScene().GetRootGameObjects()
            .Where(o => o.GetComponent<Card>() != null).Select(o => o.transform.position.x));
        Deal("Fireball");
        // Screen shows "?" for a card in state 0 and its name once it is flipped.
        Assert.Contains("Cards: Fireball ? ? ?", Play.Run("card 1"));
        // A second click on a flipped card leaves it at state 1, because OnMouseDown acts only on
        // state 0. That is why five cards are still short of six at the check below.
        Play.Run("card 1");
        for (int k = 2; k <= 5; k++)
        {
            Play.Run("card " + k);
        }
        Assert.Contains("Flip Six Cards", Play.Screen());
        string screen = Play.Run("card 6");
        Assert.Contains("prompt: \n\n3. Fireball", screen);
        Assert.Contains("Cards: Fireball Fireball Fireball Fireball Fireball Fireball\n", screen);
    }

    [Theory]
    [InlineData("2", "1", "n", "y")]
    [InlineData("button 2", "button 1", "no", "yes")]
    public void KeysAndButtonsPickAGivenActionAndConfirmOrGoBack(string notGiven, string attack, string back, string confirm)
    {
        Play.Open(3);
        Deal("Attack");
        FlipSixCards();
        Assert.Contains("prompt: 1. Attack", Play.Run(notGiven));
        Assert.Contains("Perform normal attacks", Play.Run(attack));
        Assert.Contains("prompt: 1. Attack", Play.Run(back));
        Play.Run(attack);
        Assert.Contains("Press any key to continue", Play.Run(confirm));
    }

    [Fact]
    public void AttackDieBeatsTheArmourButNotTheDefendingArmour()
    {
        Play.Open(3);
        Deal("Attack");
        Player player = Play.Find<Player>();
        // Stage armor is 8, so accuracy 9 hits. Six Attack cards at 2 each deal 12, and 20 - 12 =
        // 8.
        player.minAcc = player.maxAcc = 9;
        player.minAtk = player.maxAtk = 2;
        string screen = Turn("1");
        Assert.Contains("Enemy HP: 8\n", screen);
        Assert.Contains("enemyHpText: HP: 8/20", screen);
        Assert.Contains("Player dice 6: 9", screen);
        // Defend() gives armorClass 8 + defendValue 4 = 12, so the next accuracy of 9 misses.
        Assert.Contains("Enemy armor: 12", Play.Screen());
        screen = Turn("1");
        Assert.Contains("You missed the attack", screen);
        Assert.Contains("Enemy HP: 8\n", screen);

        //On the confirm screen the dice roll sound plays through, not started again each frame.
        AudioSource diceRoll = SceneManager.GetActiveScene().GetRootGameObjects().First(o => o.name == "diceRollSFX").GetComponent<AudioSource>();
        FlipSixCards();
        // Calling Engine.Frame directly stays inside the sound's one second, which a 30-second Run
        // would pass.
        Engine.Frame(KeyCode.Alpha1);
        Engine.Frame();
        Assert.True(diceRoll.isPlaying);
        // AudioSource.Play sets started to Time.time, so time would be 0 if the sound had
        // restarted this frame.
        Assert.NotEqual(0, diceRoll.time);
    }

    [Theory]
    [InlineData(3, "attack,defend,attack,defend")]
    [InlineData(4, "attack,attack,special,defend")]
    [InlineData(5, "defend,heavy attack,attack,heavy attack")]
    public void EachEnemyActsByItsPatternAndMissesADefendingPlayer(int buildIndex, string icons)
    {
        Play.Open(buildIndex);
        Deal("Defense");
        Enemy enemy = Play.Find<Enemy>();
        // GetAccuracy returns Random.Range(26, 27), which is always 26.
        enemy.minAcc = enemy.maxAcc = 26;
        foreach (string icon in icons.Split(','))
        {
            // Screen lists only active Intent objects, so the icon shown is the one in use.
            Assert.Contains("Intent: " + icon + "\n", Play.Screen());
            Turn("2");
        }
        Assert.Contains("Player HP: 30\n", Play.Screen());
    }

    [Theory]
    [InlineData(3, "== VampireLord ==")]
    [InlineData(4, "== Omega ==")]
    [InlineData(5, "== EndScreen ==")]
    public void AKilledEnemyLeadsOn(int buildIndex, string next)
    {
        Play.Open(buildIndex);
        Deal("Attack");
        Player player = Play.Find<Player>();
        // A single 40-point hit is above every enemy's HP: 20, 25 and 30.
        player.minAcc = player.maxAcc = 40;
        player.minAtk = player.maxAtk = 40;
        FlipSixCards();
        Play.Run("1");
        Assert.Contains("Press any key to", Play.Run("y"));
        Assert.StartsWith(next, Play.Run("go"));
    }

    [Fact]
    public void AKilledPlayerRestartsAtTheTitle()
    {
        Play.Open(3);
        Deal("Defense");
        Enemy enemy = Play.Find<Enemy>();
        enemy.minAcc = enemy.maxAcc = 40;
        enemy.minAtk = enemy.maxAtk = 40;
        Assert.Contains("Press any key to restart", Turn("2"));
        Assert.StartsWith("== Title ==", Play.Run("go"));
    }

    [Fact]
    public void FireballNeedsManaAndAlwaysHits()
    {
        Play.Open(3);
        Deal("Fireball");
        Player player = Play.Find<Player>();
        // spellsCost was filled with 3, so 2 MP is not enough.
        player.maxMp = 2;
        FlipSixCards();
        Play.Run("3");
        Assert.Contains("prompt2: No mana!", Play.Run("y"));
        Assert.Contains("Enemy HP: 20\n", Play.Screen());

        // Open builds fresh objects, so the lowered maxMp does not carry over.
        Play.Open(3);
        Deal("Fireball");
        // Start has already copied CurrentArmor into armorClass, so armorClass is set directly. A
        // change to CurrentArmor now would have no effect.
        Play.Find<Enemy>().armorClass = 40;
        Assert.Contains("Player MP: 6\n", Turn("3"));
        Assert.DoesNotContain("Enemy HP: 20\n", Play.Screen());
    }

    [Fact]
    public void PotionsHealNoFurtherThanTheMaximum()
    {
        Play.Open(3);
        Deal("HPPotion");
        Enemy enemy = Play.Find<Enemy>();
        enemy.minAcc = enemy.maxAcc = 40;
        enemy.minAtk = enemy.maxAtk = 5;
        Assert.Contains("Player HP: 25\n", Turn("5"));
        string screen = Turn("5");
        Assert.Contains("Player HP: 30\n", screen);
        Assert.Contains("playerHpText: HP:30/30", screen);
    }

    [Fact]
    public void VampireLordDrainsNoFurtherThanItsMaximumAndBatsHitThroughDefense()
    {
        Play.Open(4);
        Player player = Play.Find<Player>();
        player.minAcc = player.maxAcc = 20;
        player.minAtk = player.maxAtk = 2;
        Enemy enemy = Play.Find<Enemy>();
        enemy.minAcc = enemy.maxAcc = 30;
        enemy.minAtk = enemy.maxAtk = 4;
        Deal("Defense");
        // The drain calls Damage(-2), and GetHp clamps the result back to maxHp 25.
        Assert.Contains("Enemy HP: 25\n", Turn("2"));
        Deal("Attack");
        string screen = Turn("1");
        Assert.Contains("The Vampire has drain some Hp", screen);
        // Six hits of 2 deal 12, and the drain heals 2: 25 - 12 + 2 = 15.
        Assert.Contains("Enemy HP: 15\n", screen);
        Deal("Defense");
        screen = Turn("2");
        Assert.Contains("Player HP: 19\n", screen);
        Assert.Contains("playerHpText: HP:19/30", screen);
    }

    [Fact]
    public void VampireLordPassesOverTheBatsWithoutThreeMp()
    {
        Play.Open(4);
        Deal("Defense");
        Enemy enemy = Play.Find<Enemy>();
        // Start set MP to maxMp 6, so casting 4 leaves 2.
        enemy.Cast(enemy.GetMp() - 2);
        Turn("2");
        Turn("2");
        Assert.Contains("Intent: defend\n", Play.Screen());
        Assert.Contains("Enemy MP: 2\n", Play.Screen());
    }

    [Fact]
    public void OmegaDeflectsAHitAfterDefendingAndStrikesOnceAtLowHp()
    {
        Play.Open(5);
        Player player = Play.Find<Player>();
        player.minAcc = player.maxAcc = 40;
        player.minAtk = player.maxAtk = 4;
        Enemy enemy = Play.Find<Enemy>();
        enemy.minAcc = enemy.maxAcc = 1;
        Deal("Attack");
        // Six hits of 4 deal 24, and 30 - 24 = 6.
        Assert.Contains("Enemy HP: 6\n", Turn("1"));
        Assert.Contains("Intent: special\n", Play.Screen());
        Deal("Defense");
        Assert.Contains("Player HP: 20\n", Turn("2"));
        Assert.DoesNotContain("Intent: special\n", Play.Screen());
        Deal("Attack");
        player.minAtk = player.maxAtk = 1;
        string screen = Turn("1");
        Assert.Contains("Omega deflect the damage once", screen);
        // Six hits of 1 with one deflected deal 5, and 6 - 5 = 1.
        Assert.Contains("Enemy HP: 1\n", screen);
        Assert.Contains("Player HP: 20\n", screen);
    }
}
