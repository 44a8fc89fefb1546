// The start: does Unity's host part for the game. It builds each scene of the build list in code, as the scene would hold it,
// then runs frames with the input typed on each line and prints the screen as text.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    //The game time each typed line runs on for, so that a whole turn plays out.
    const float turnTime = 30f;

    static void Main()
    {
        Console.WriteLine(Open(0));
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Console.WriteLine(Run(line));
        }
    }

    //Open the scene with that build index and return its screen.
    public static string Open(int buildIndex)
    {
        //Each battle: enemyNum, the enemy's HP, MP, armor, defend value, and its ATK and ACC ranges.
        SceneManager.buildList = new (string, Action)[]
        {
            ("Title", TitleScene),
            ("Title", TitleScene),
            ("Instruction", TitleScene),
            ("Stage", () => Battle(0, 20, 0, 8, 4, 2, 5, 5, 15)),
            ("VampireLord", () => Battle(1, 25, 6, 9, 3, 4, 7, 6, 16)),
            ("Omega", () => Battle(2, 30, 0, 10, 3, 3, 7, 8, 20)),
            ("EndScreen", TitleScene),
        };
        SceneManager.LoadScene(buildIndex);
        SceneManager.EndFrame();
        return Run("");
    }

    //Run one frame with the line's input, then frames with none, and return the screen.
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ');
        GameManager gameManager = Find<GameManager>();
        KeyCode key = KeyCode.None;
        switch (words[0])
        {
            case "":
                break;
            case "start":
                Find<Title>()?.StartGame();
                break;
            case "card":
                Cards().ElementAtOrDefault(int.Parse(words[1]) - 1)?.SendMessage("OnMouseDown");
                break;
            case "button":
                gameManager?.PlayerMouseInput(int.Parse(words[1]));
                break;
            case "yes":
                gameManager?.PlayerMouseInputYesNo(7);
                break;
            case "no":
                gameManager?.PlayerMouseInputYesNo(8);
                break;
            default:
                key = words[0] switch
                {
                    "1" => KeyCode.Alpha1, "2" => KeyCode.Alpha2, "3" => KeyCode.Alpha3,
                    "4" => KeyCode.Alpha4, "5" => KeyCode.Alpha5, "6" => KeyCode.Alpha6,
                    "y" => KeyCode.Y, "n" => KeyCode.N, _ => KeyCode.Space
                };
                break;
        }
        Engine.Frame(key, words[0] == "card");
        for (float time = 0; time < turnTime; time += Time.deltaTime)
        {
            Engine.Frame();
        }
        return Screen();
    }

    //The scene's name, its active texts, the cards left to right and the enemy's intent icon.
    public static string Screen()
    {
        string screen = "== " + SceneManager.GetActiveScene().name + " ==\n";
        foreach (GameObject o in Active())
        {
            if (o.GetComponent<Text>()?.text is string text && text != "")
            {
                screen += o.name + ": " + text + "\n";
            }
            if (o.name.StartsWith("Intent"))
            {
                screen += o.name + "\n";
            }
        }
        GameObject[] cards = Cards();
        if (cards.Length > 0)
        {
            screen += "Cards: " + string.Join(" ", cards.Select(o => o.GetComponent<Card>().state == 0 ? "?" : o.GetComponent<Card>().cardName)) + "\n";
        }
        return screen;
    }

    static GameObject[] Active() => SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeSelf).ToArray();

    static GameObject[] Cards() => Active().Where(o => o.GetComponent<Card>() != null).OrderBy(o => o.transform.position.x).ToArray();

    public static T Find<T>() => Active().Select(o => o.GetComponent<T>()).FirstOrDefault(component => component != null);

    //Title, Instruction and EndScreen: an object with the Title script.
    static void TitleScene()
    {
        Add<Title>("Title");
    }

    //A battle: Player, the enemy and GameManager, its fields filled as the scene holds them.
    static void Battle(int enemyNum, int hp, int mp, int armor, int defend, int minAtk, int maxAtk, int minAcc, int maxAcc)
    {
        Player player = Add<Player>("Player");
        player.defendValue = 3;
        player.gameObject.AddComponent<SpriteRenderer>();

        Enemy enemy = Add<Enemy>("Enemy");
        enemy.gameObject.AddComponent<SpriteRenderer>();
        enemy.enemyNum = enemyNum;
        enemy.maxHp = hp;
        enemy.maxMp = mp;
        enemy.CurrentArmor = armor;
        enemy.defendValue = defend;
        enemy.minAtk = minAtk;
        enemy.maxAtk = maxAtk;
        enemy.minAcc = minAcc;
        enemy.maxAcc = maxAcc;
        enemy.atkValue = minAtk + "~" + maxAtk;
        enemy.accValue = minAcc + "~" + maxAcc;

        GameManager gameManager = Add<GameManager>("GameManager");
        Fill(gameManager, "thePlayer", player);
        Fill(gameManager, "theEnemy", enemy);
        Fill(gameManager, "spellsCost", new[] { 3 });
        Fill(gameManager, "omegaStrikeHP", 10);
        foreach (string field in new[] { "prompt", "prompt2", "enemyPrompt" })
        {
            Fill(gameManager, field, Add<Text>(field));
        }
        string[] stats = { "HP", "MP", "ATK", "armor", "ACC" };
        Fill(gameManager, "playerStats", stats.Select(stat => Add<Text>("Player " + stat)).ToArray());
        Fill(gameManager, "enemyStats", stats.Select(stat => Add<Text>("Enemy " + stat)).ToArray());
        foreach (string bar in new[] { "enemyHp", "playerHp", "playerMp" })
        {
            Fill(gameManager, bar + "Bar", Add<Slider>(bar + "Bar"));
            Fill(gameManager, bar + "Text", Add<Text>(bar + "Text"));
        }
        Fill(gameManager, "playerDices", Enumerable.Range(1, 6).Select(i => Dice("Player dice " + i)).ToArray());
        Fill(gameManager, "playerDicesText", Enumerable.Range(1, 6).Select(i => Add<Text>("Player dice " + i)).ToArray());
        Fill(gameManager, "enemyDices", Enumerable.Range(1, 3).Select(i => Dice("Enemy dice " + i)).ToArray());
        Fill(gameManager, "enemyDicesText", Enumerable.Range(1, 3).Select(i => Add<Text>("Enemy dice " + i)).ToArray());
        Text buttonYesNoText = Add<Text>("buttonYesNo");
        buttonYesNoText.text = "Yes / No";
        Fill(gameManager, "buttonYesNoText", buttonYesNoText);
        Fill(gameManager, "enemyActionIcons", new[] { "attack", "defend", "special", "heavy attack" }.Select(icon => new GameObject("Intent: " + icon)).ToArray());
        foreach (string audio in new[] { "cardFlip", "swordHit", "fireBall", "potions", "shieldUp", "batsAttack", "magicShield", "omegaStrikeAudio", "playerHurt", "hitShield", "diceRollSFX" })
        {
            Fill(gameManager, audio, Add<AudioSource>(audio));
        }

        //The deck: two of each card, laid out left to right.
        string[] cardNames = { "Attack", "Defense", "Fireball", "HeavyAttack", "HPPotion", "ManaPotion" };
        GameObject[] deck = new GameObject[12];
        for (int i = 0; i < deck.Length; i++)
        {
            Card card = Add<Card>("Card");
            card.cardName = cardNames[i % cardNames.Length];
            card.transform.position = new Vector3(i, 0, 0);
            deck[i] = card.gameObject;
        }
        Fill(gameManager, "deck", deck);
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static GameObject Dice(string name) => Add<Animator>(name).gameObject.AddComponent<SpriteRenderer>().gameObject;

    //Set a field of a script as Unity fills it from the scene, by its name.
    static void Fill(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }
}
