/*
 * Runs a turn-based card battle between one player and one enemy, driven frame by frame from
 * Update. PlayerCommand doubles as the phase of the round: PlayerTurn resets and shuffles the
 * deck, flipingPhase collects flipped cards into per-action counts, idle builds the action menu,
 * actionPhase waits for a key or button, and a chosen action waits for a yes or no. Confirming
 * sets fighting, after which FightControl plays one player action per pause, then the enemy's
 * pre-chosen move, and the next round starts once a key is pressed. AiMovement picks the enemy's
 * next move between fights, and WinLose loads another scene when either side reaches zero HP.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the whole battle state; references come from the inspector, and the methods pass results
/// to each other through the shared fields below rather than through parameters.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Seconds between consecutive actions in a fight; FightControl resets timer to this after each
    /// player action, and the continue prompt appears once timer falls to its negative.
    /// </summary>
    [SerializeField] float turnPauseTime = 3f;
    /// <summary>
    /// Seconds the player's action pose stays shown; spriteTimer is reset to this after each player
    /// action, and PlayerSpriteControl shows the pose only while spriteTimer is above zero.
    /// </summary>
    [SerializeField] float spriteTime = 1f;

    /// <summary>
    /// Only index 0, the fireball cost, is read, both for the mana check on confirmation and for
    /// the fireball description text.
    /// </summary>
    [SerializeField] int[] spellsCost;

    [SerializeField] Text prompt, prompt2, enemyPrompt;  //to declare prompt(the text display)
    /// <summary>
    /// Indices 2, 3 and 4 hold attack, armor and accuracy; Display rewrites 0 and 1 every frame and
    /// resets 3 in each flipping phase.
    /// </summary>
    [SerializeField] Text[] playerStats, enemyStats; //0 = hp 1 = mp 

    [SerializeField] Player thePlayer;
    [SerializeField] Enemy theEnemy;

    /// <summary>
    /// timer counts down the pause between actions and keeps going negative after the enemy acts;
    /// spriteTimer counts down the action pose. Both are only decremented inside FightControl.
    /// </summary>
    float timer, spriteTimer;
    /// <summary>
    /// True from a confirmed choice until a key is pressed after the enemy acts; while set, Update
    /// runs FightControl, AiMovement picks nothing and Display shows no menu or description.
    /// </summary>
    bool fighting;

    /// <summary>
    /// Gates both keyboard and mouse selection; FightControl clears it during a fight and WinLose
    /// clears it once either side reaches zero HP.
    /// </summary>
    bool playerInput = true;

    /// <summary>
    /// Mixes real actions with phase markers. PlayerCommand runs through PlayerTurn, flipingPhase,
    /// idle, actionPhase and then one chosen action; EnemyCommand only ever holds idle, attack,
    /// defend, fireball (the bat attack), heavyAttack or omegaStrike.
    /// </summary>
    enum CommandList { attack, defend, idle, fireball, heavyAttack, HpPotion, MpPotion, PlayerTurn, actionPhase, flipingPhase, omegaStrike }


    //declaration of cards
    [SerializeField] Sprite back;
    /// <summary>
    /// Array order never changes, only positions on screen are swapped, so an index always points
    /// at the same card object.
    /// </summary>
    [SerializeField] GameObject[] deck;
    /// <summary>
    /// Number of random pair swaps per shuffle.
    /// </summary>
    [SerializeField] int maxSwap = 200;
    int deckLength, card_1, card_2;
    /// <summary>
    /// Cards drawn this round per action: 0 attack, 1 defense, 2 fireball, 3 heavy attack, 4 HP
    /// potion, 5 mana potion. The matching actionBool entry is true when the count is above zero
    /// and enables that menu choice.
    /// </summary>
    int[] actionCounts = new int[6];
    bool[] actionBool = new bool[6];
    /// <summary>
    /// Names of the cards picked this round in pick order; cleared each PlayerTurn and read once
    /// its size reaches flipTimes.
    /// </summary>
    List<string> checkCard = new List<string>();
    /// <summary>
    /// Exact number of picked cards that ends the flipping phase; Check compares with equality, not
    /// at least.
    /// </summary>
    [SerializeField] int flipTimes = 6;

    //declaration of enemy ai movement
    [SerializeField] GameObject[] enemyActionIcons;
    /// <summary>
    /// Omega switches to its one-time strike at the first step where its HP is at or below this
    /// value.
    /// </summary>
    [SerializeField] int omegaStrikeHP;
    /// <summary>
    /// enemyActionNum is the step in the current enemy's move cycle; deflection counts Omega's
    /// stored shields, each absorbing one landed player hit.
    /// </summary>
    int enemyActionNum, deflection;

    //declaration of audio sources
    [SerializeField] AudioSource cardFlip, swordHit, fireBall, potions, shieldUp, batsAttack, magicShield, omegaStrikeAudio, playerHurt, hitShield, diceRollSFX;
    /// <summary>
    /// Set once Omega has used its strike, so the strike happens at most once per scene.
    /// </summary>
    bool omegaStrike;

    //declaration of HP Bar
    [SerializeField] Slider enemyHpBar, playerHpBar, playerMpBar;
    [SerializeField] Text enemyHpText, playerHpText, playerMpText;
    /// <summary>
    /// Captured in Start and used only as the denominators in the HP and MP texts.
    /// </summary>
    int enemyMaxHp, playerMaxHp, playerMaxMp;

    //Declaration of dices
    [SerializeField] Sprite emptyDice;
    /// <summary>
    /// Dice objects and their number labels share indices; player dice are addressed by repetition
    /// number, so there need to be at least as many as the largest action count, which can reach
    /// flipTimes.
    /// </summary>
    [SerializeField] GameObject[] playerDices;
    [SerializeField] Text[] playerDicesText;
    /// <summary>
    /// Enemy dice are addressed at 0 to 2, with the bat attack using all three.
    /// </summary>
    [SerializeField] GameObject[] enemyDices;
    [SerializeField] Text[] enemyDicesText;

    //declaration of playerAction Time
    int playerActionTimes, playerActioned = 0;
    /// <summary>
    /// Menu lines rebuilt from actionCounts each time the idle phase is entered.
    /// </summary>
    List<string> actionNames = new List<string>();

    //Button Display
    [SerializeField] Text buttonYesNoText;

    /// <summary>
    /// The enemy command is chosen before the player's turn, so its icon shows the enemy's intent
    /// while the player flips cards and picks an action.
    /// </summary>
    CommandList EnemyCommand, PlayerCommand;

    /// <summary>
    /// Runs once before the first frame: starts the round in PlayerTurn with the enemy idle, fills
    /// the fixed stat texts, sets bar limits from the current HP and MP, and hides all dice.
    /// </summary>
    void Start()
    {
        PlayerCommand = CommandList.PlayerTurn;
        EnemyCommand = CommandList.idle;

        // Cached once; Swap and Check use it as the card count.
        deckLength = deck.Length;

        //set base stats
        playerStats[2].text = thePlayer.atkValue;
        playerStats[3].text = thePlayer.armorClass.ToString();
        playerStats[4].text = thePlayer.accValue;

        enemyStats[2].text = theEnemy.atkValue;
        enemyStats[3].text = theEnemy.armorClass.ToString();
        enemyStats[4].text = theEnemy.accValue;

        //HPBar
        enemyHpBar.maxValue = theEnemy.GetHp();
        playerHpBar.maxValue = thePlayer.GetHp();
        playerMpBar.maxValue = thePlayer.GetMp();
        enemyMaxHp = theEnemy.GetHp();
        playerMaxHp = thePlayer.GetHp();
        playerMaxMp = thePlayer.GetMp();
        UpdateHpBar();

        //Display Hit Dices
        for (int i = 0; i < playerDices.Length; i++)
        {
            // PlayerCommand is PlayerTurn here, so SetPlayerHitDice hides every die and the number
            // passed is not shown.
            SetPlayerHitDice(i, i);
        }

        //Display Yes/No choice
        enemyPrompt.text = "";
        buttonYesNoText.gameObject.SetActive(false);

        spriteTimer = spriteTime;
    }

    /// <summary>
    /// Within a frame, input may choose or confirm an action before Display reacts to it,
    /// AiMovement only acts while not fighting, WinLose runs before FightControl, and a mouse
    /// release checks picked cards last.
    /// </summary>
    void Update()
    {
        PlayerKeyboardInput();

        Display();

        AiMovement();

        WinLose();

        if (fighting) FightControl();

        // Every left-button release runs Check; only in the flipping phase does it collect cards.
        if (Input.GetMouseButtonUp(0)) Check();
    }



    /// <summary>
    /// Reads number keys 1 to 6 in the action phase and picks the matching action only if a card
    /// for it was drawn; every frame with input allowed, it then lets PlayerDecideAction look for a
    /// yes or no.
    /// </summary>
    void PlayerKeyboardInput()
    {
        if (playerInput)
        {
            if (PlayerCommand == CommandList.actionPhase)
            {
                if (Input.GetKeyDown(KeyCode.Alpha1) && actionBool[0] == true) //when player pressed 1
                {
                    PlayerCommand = CommandList.attack;
                }
                else if (Input.GetKeyDown(KeyCode.Alpha2) && actionBool[1] == true) //when player pressed 2
                {
                    PlayerCommand = CommandList.defend;
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3) && actionBool[2] == true)
                {
                    PlayerCommand = CommandList.fireball;
                }
                else if (Input.GetKeyDown(KeyCode.Alpha4) && actionBool[3] == true)
                {
                    PlayerCommand = CommandList.heavyAttack;
                }
                else if (Input.GetKeyDown(KeyCode.Alpha5) && actionBool[4] == true)
                {
                    PlayerCommand = CommandList.HpPotion;
                }
                else if (Input.GetKeyDown(KeyCode.Alpha6) && actionBool[5] == true)
                {
                    PlayerCommand = CommandList.MpPotion;
                }

            }
            
            PlayerDecideAction(); //if player pressed Y : fighting = true; if player pressed N : PlayerCommand = idle
        }

    }

    /// <summary>
    /// Button counterpart of the keyboard selection: buttons pass 1 to 6 with the same mapping and
    /// the same actionBool gate, and the choice goes to PlayerDecideAction straight away.
    /// </summary>
    public void PlayerMouseInput(int ButtonNumber)
    {
        if (playerInput)
        {
            if (PlayerCommand == CommandList.actionPhase)
            {
                if (ButtonNumber == 1 && actionBool[0] == true) //when player pressed 1
                {
                    PlayerCommand = CommandList.attack;
                }
                else if (ButtonNumber == 2 && actionBool[1] == true) //when player pressed 2
                {
                    PlayerCommand = CommandList.defend;
                }
                else if (ButtonNumber == 3 && actionBool[2] == true)
                {
                    PlayerCommand = CommandList.fireball;
                }
                else if (ButtonNumber == 4 && actionBool[3] == true)
                {
                    PlayerCommand = CommandList.heavyAttack;
                }
                else if (ButtonNumber == 5 && actionBool[4] == true)
                {
                    PlayerCommand = CommandList.HpPotion;
                }
                else if (ButtonNumber == 6 && actionBool[5] == true)
                {
                    PlayerCommand = CommandList.MpPotion;
                }

            }
            PlayerDecideAction(); //if player pressed Y : fighting = true; if player pressed N : PlayerCommand = idle
        }
    }
    /// <summary>
    /// Last yes/no button value, 7 or 8, stored by PlayerMouseInputYesNo and consumed by the next
    /// PlayerDecideAction call, which resets it to 0.
    /// </summary>
    int boolButton;
    public void PlayerMouseInputYesNo(int buttonYesNo)  //7 = yes; 8 = no
    {
        boolButton = buttonYesNo;
    }

    /// <summary>
    /// For whichever action is chosen, shows the yes/no control. Y or the yes button sets fighting,
    /// so the following frames run FightControl; N or the no button drops back to idle, which
    /// rebuilds the menu. In the other phases nothing happens except clearing boolButton.
    /// </summary>
    void PlayerDecideAction()
    {
        if (PlayerCommand == CommandList.attack)
        {
            buttonYesNoText.gameObject.SetActive(true);
            if (Input.GetKeyDown(KeyCode.Y) || boolButton == 7)
            {
                fighting = true;
                prompt.text = "";
            }

            else if (Input.GetKeyDown(KeyCode.N) || boolButton == 8)
            {
                PlayerCommand = CommandList.idle;
            }
        }
        
        else if (PlayerCommand == CommandList.defend)
        {
            buttonYesNoText.gameObject.SetActive(true);
            if (Input.GetKeyDown(KeyCode.Y) || boolButton == 7)
            {
                fighting = true;
                prompt.text = "";
            }

            else if (Input.GetKeyDown(KeyCode.N) || boolButton == 8)
            {
                PlayerCommand = CommandList.idle;
            }
        }

        else if (PlayerCommand == CommandList.fireball)
        {
            buttonYesNoText.gameObject.SetActive(true);
            if (Input.GetKeyDown(KeyCode.Y) || boolButton == 7)
            {
                // Fireball is the only choice checked before confirming: MP must cover
                // spellsCost[0], and that cost is spent here once at confirmation, not per cast.
                // With too little mana a message shows and the choice stays open for another Y or
                // an N.
                if (thePlayer.GetMp() >= spellsCost[0])
                {
                    fighting = true;
                    prompt.text = "";
                    thePlayer.Cast(spellsCost[0]);
                }
                else
                {
                    prompt2.text = "No mana!";
                }
            }

            else if (Input.GetKeyDown(KeyCode.N) || boolButton == 8)
            {
                PlayerCommand = CommandList.idle;
            }
        }

        else if (PlayerCommand == CommandList.heavyAttack)
        {
            buttonYesNoText.gameObject.SetActive(true);
            if (Input.GetKeyDown(KeyCode.Y) || boolButton == 7)
            {
                fighting = true;
                prompt.text = "";
            }

            else if (Input.GetKeyDown(KeyCode.N) || boolButton == 8)
            {
                PlayerCommand = CommandList.idle;
            }
        }

        else if (PlayerCommand == CommandList.HpPotion)
        {
            buttonYesNoText.gameObject.SetActive(true);
            if (Input.GetKeyDown(KeyCode.Y) || boolButton == 7)
            {
                fighting = true;
                prompt.text = "";
            }

            else if (Input.GetKeyDown(KeyCode.N) || boolButton == 8)
            {
                PlayerCommand = CommandList.idle;
            }
        }

        else if (PlayerCommand == CommandList.MpPotion)
        {
            buttonYesNoText.gameObject.SetActive(true);
            if (Input.GetKeyDown(KeyCode.Y) || boolButton == 7)
            {
                fighting = true;
                prompt.text = "";
            }

            else if (Input.GetKeyDown(KeyCode.N) || boolButton == 8)
            {
                PlayerCommand = CommandList.idle;
            }
        }
        // Cleared on every call, so a button click counts for one frame only and a click that
        // arrives in a phase with no chosen action is dropped.
        boolButton = 0;
    }

    /// <summary>
    /// Runs every frame and drives most phase changes. HP and MP texts are always refreshed; the
    /// idle and PlayerTurn branches each run for a single frame because they move PlayerCommand on
    /// at their end, and the action branches only fill the description text while not fighting.
    /// </summary>
    void Display()
    {
        playerStats[0].text = thePlayer.GetHp().ToString();
        playerStats[1].text = thePlayer.GetMp().ToString();

        enemyStats[0].text = theEnemy.GetHp().ToString();
        enemyStats[1].text = theEnemy.GetMp().ToString();
        // During flipping the armor texts go back to base, the enemy's showing its Defend value
        // when its planned move is defend, and both sprites return to idle since fighting is false
        // here.
        if (PlayerCommand == CommandList.flipingPhase)
        {
            playerStats[3].text = thePlayer.armorClass.ToString();
            enemyStats[3].text = theEnemy.armorClass.ToString();
            if (EnemyCommand == CommandList.defend)
            {
                enemyStats[3].text = theEnemy.Defend().ToString();
            }

            PlayerSpriteControl();
            EnemySpriteControl();
        }

        // Reached after the cards are compared or after an N; builds the menu and moves straight
        // to actionPhase.
        if ((PlayerCommand == CommandList.idle) && (fighting == false))
        {
            // A fresh list each time, so lines from an earlier menu do not pile up.
            actionNames = new List<string>();

            prompt.text = "";
            buttonYesNoText.gameObject.SetActive(false);

            //Set all dices to null
            for(int i = 0; i < playerDices.Length; i++)
            {
                SetPlayerHitDice(0, i);
            }

            //Button stuff
            if (actionCounts[0] > 0)    //Normal Attack
            {
                actionNames.Add("1. Attack   ");
            }
            
            if (actionCounts[1] > 0)    //Defend
            {
                actionNames.Add("\n2. Defense   ");
            }
            else
            {
                actionNames.Add("\n");
            }

            if (actionCounts[2] > 0)
            {
                actionNames.Add("\n3. Fireball   ");
            }
            else
            {
                actionNames.Add("\n");
            }

            if (actionCounts[3] > 0)
            {
                actionNames.Add("\n4. Heavy Attack   ");
            }
            else
            {
                actionNames.Add("\n");
            }

            if (actionCounts[4] > 0)    
            {
                actionNames.Add("\n5. HP Potion   ");
            }
            else
            {
                actionNames.Add("\n");
            }

            if (actionCounts[5] > 0)
            {
                actionNames.Add("\n6. Mana Potion   ");
            }

            foreach (string i in actionNames)
            {
                prompt.text += (i);
            }
                       
            PlayerCommand = CommandList.actionPhase;
        }

        else if ((PlayerCommand == CommandList.PlayerTurn) && (fighting == false))
        {
            //Set dices to empty
            for (int i = 0; i < playerDices.Length; i++)
            {
                SetPlayerHitDice(0, i);
            }
            for (int i = 0; i < enemyDices.Length; i++)
            {
                SetEnemyHitDice(0, i);
            }

            // Start of a new round, reached only after the previous fight has ended: dice are
            // cleared, cards are reset and shown, counts and choices are zeroed, and the cards are
            // reshuffled before flipping begins.
            prompt.text = "Flip Six Cards to Determine Your Actions.";
            prompt2.text = "";

            //Initialization
            for (int i = 0; i < deck.Length; i++)
            {
                // State 0 is the unpicked state: Check collects cards at 1, marks them 2, and
                // hides those still at 0 once the phase ends.
                deck[i].GetComponent<Card>().state = 0;
                deck[i].gameObject.SetActive(true);
            }

            for (int i = 0; i < actionBool.Length; i++)
            {
                actionBool[i] = false;
                actionCounts[i] = 0;
            }

            checkCard = new List<string>();

            Swap();

            PlayerCommand = CommandList.flipingPhase;
        }

        else if (PlayerCommand == CommandList.fireball && (fighting == false))
        {
            // Shown every frame until Y or N; the fireball count comes from the cards drawn this
            // round.
            prompt.text = "Cast fireballs that penetrate armor.\nMana cost: " + spellsCost[0] + ", Damage: ATK + " + thePlayer.fireballValueOffset + 
                "\nYou can cast " + actionCounts[2] + " fireballs in this turn" + "\n\nPress Y to confirm, N to go back.";
        }

        else if (PlayerCommand == CommandList.heavyAttack && (fighting == false))
        {
            prompt.text = "Use all strengh to perform deal a large damage attack,\nbut lose accuracy instead.\nDamage: ATK + " + thePlayer.heavyAttackValueOffset + ", Accuracy: ACC - " + 
                thePlayer.heavyAttackACCOffset + "\nYou can perform " + actionCounts[3] + " heavy attack in this turn" + "\n\nPress Y to confirm, N to go back.";

            // Shows one die per heavy attack with a 0 face; because the command is heavyAttack,
            // SetPlayerHitDice shows them animated and keeps the roll sound going as a preview.
            for (int i = 0; i < actionCounts[3]; i++)
            {
                SetPlayerHitDice(0, i);
            }
        }
        else if (PlayerCommand == CommandList.HpPotion && (fighting == false))
        {
            // The heal previewed is count times HPHealValue; for example 2 potion cards with
            // HPHealValue 5 show 10.
            prompt.text = "Gain some hit point, but cost a turn.\nYou can heal " + (actionCounts[4] * thePlayer.HPHealValue).ToString() + " HP in this turn" + "\n\nPress Y to confirm, N to go back.";
        }
        else if (PlayerCommand == CommandList.MpPotion && (fighting == false))
        {
            prompt.text = "Gain some magic point, but cost a turn \nYou can regen " + (actionCounts[5] * thePlayer.MPHealValue).ToString() + " MP in this turn" + "\n\nPress Y to confirm, N to go back.";
        }
        else if (PlayerCommand == CommandList.attack && (fighting == false))
        {
            prompt.text = "Perform normal attacks \nYou can attack " + actionCounts[0] + " times in this turn" + "\n\nPress Y to confirm, N to go back.";

            // Same dice preview as for the heavy attack, one die per normal attack.
            for(int i = 0; i < actionCounts[0]; i++)
            {
                SetPlayerHitDice(0, i);
            }
        }
        else if (PlayerCommand == CommandList.defend && (fighting == false))
        {
            // The armor gain previewed is count times defendValue, the same sum EnemyActionPhase
            // adds to armorClass.
            prompt.text = "Defend yourself for this turn \nYou can gain " + (actionCounts[1] * thePlayer.defendValue).ToString() + " armor in this turn" + "\n\nPress Y to confirm, N to go back.";
        }

    }

    /// <summary>
    /// Performs one repetition of the confirmed action and is called by FightControl once per
    /// pause. A hit needs the accuracy roll strictly above the enemy's armorClass, or above its
    /// Defend value when the enemy's planned move is defend, which already counts during the
    /// player's actions. A landed hit may still be absorbed by Omega's deflection. The die for this
    /// repetition is set at index playerActioned.
    /// </summary>
    void PlayerActionPhase()
    {
        if (PlayerCommand == CommandList.attack && EnemyCommand == CommandList.defend)
        {
            int accDice = thePlayer.GetAccuracy();
            int normalAtk = thePlayer.Attack();

            SetPlayerHitDice(accDice, playerActioned);


            // Ties miss: a roll of 14 against a Defend value of 14 misses, 15 hits. CheckIfOmega
            // is only reached after a successful roll, so misses never spend a deflection.
            if (accDice > theEnemy.Defend())
            {
                //prevent enemy take damage in omega defelct phase
                if (!CheckIfOmega())
                {
                    theEnemy.Damage(normalAtk);
                    prompt.text += "Hero lands his attack, dealed " + normalAtk + " damage to the enemy\n";
                    swordHit.Play();
                }                
            }
            else
            {
                prompt.text += "You missed the attack\n";
            }

            UpdateHpBar();
        }
        else if (PlayerCommand == CommandList.attack)
        {
            int accDice = thePlayer.GetAccuracy();
            int normalAtk = thePlayer.Attack();

            SetPlayerHitDice(accDice, playerActioned);

            // Without an enemy defend the roll is compared against armorClass directly.
            if (accDice > theEnemy.armorClass)
            {
                //prevent enemy take damage in omega defelct phase
                if (!CheckIfOmega())
                {
                    theEnemy.Damage(normalAtk);
                    prompt.text += "Hero lands his attack, dealed " + normalAtk + " damage to the enemy\n";
                    swordHit.Play();
                }
            }
            else
            {
                prompt.text += "You missed the attack\n";
            }

            UpdateHpBar();
        }
        else if (PlayerCommand == CommandList.fireball)
        {
            //prevent enemy take damage in omega defelct phase
            if (!CheckIfOmega())
            {
                // No accuracy roll: every fireball lands unless deflected, for the attack value
                // plus fireballValueOffset.
                int fireballAtk = thePlayer.Attack() + thePlayer.fireballValueOffset;
                theEnemy.Damage(fireballAtk);
                prompt.text += "Hero fires a fireball, dealed " + fireballAtk + " damage to the enemy\n";
                fireBall.Play();
            }

            UpdateHpBar();
        }
        else if (PlayerCommand == CommandList.heavyAttack && EnemyCommand == CommandList.defend)
        {
            // The roll is lowered by heavyAttackACCOffset and damage raised by
            // heavyAttackValueOffset; a roll of 16 with an offset of 4 becomes 12, and the die
            // shows 12.
            int accDice = thePlayer.GetAccuracy() - thePlayer.heavyAttackACCOffset;
            int heavyAtk = thePlayer.Attack() + thePlayer.heavyAttackValueOffset;

            SetPlayerHitDice(accDice, playerActioned);

            if (accDice > theEnemy.Defend())
            {
                //prevent enemy take damage in omega defelct phase
                if (!CheckIfOmega())
                {
                    theEnemy.Damage(heavyAtk);
                    prompt.text += "Hero lands his Heavy attack, dealed " + heavyAtk + " damage to the enemy\n";
                    swordHit.Play();
                }
            }
            else
            {
                prompt.text += "You missed the attack\n";
            }
            UpdateHpBar();
        }
        else if (PlayerCommand == CommandList.heavyAttack)
        {
            int accDice = thePlayer.GetAccuracy() - thePlayer.heavyAttackACCOffset;
            int heavyAtk = thePlayer.Attack() + thePlayer.heavyAttackValueOffset;

            SetPlayerHitDice(accDice, playerActioned);

            if (accDice > theEnemy.armorClass)
            {
                //prevent enemy take damage in omega defelct phase
                if (!CheckIfOmega())
                {
                    theEnemy.Damage(heavyAtk);
                    prompt.text += "Hero lands his Heavy attack, dealed " + heavyAtk + " damage to the enemy\n";
                    swordHit.Play();
                }
            }
            else
            {
                prompt.text += "You missed the attack\n";
            }
            UpdateHpBar();
        }

        else if (PlayerCommand == CommandList.HpPotion)
        {
            prompt.text = "";
            // The heal is sent through Damage as a negative amount, once per repetition; the
            // message is overwritten rather than appended on each repetition.
            thePlayer.Damage(-thePlayer.HPHealValue);
            prompt.text = "You drank " + actionCounts[4] + " Hp Potion, feels life again. Hp Gained.\n";

            potions.Play();
            UpdateHpBar();
        }
        else if (PlayerCommand == CommandList.MpPotion)
        {
            prompt.text = "";
            // The MP gain is likewise sent through Cast as a negative cost.
            thePlayer.Cast(-thePlayer.MPHealValue);
            prompt.text = "You drank " + actionCounts[5] + " Mp Potion, feels the Mana is surrouding your body, Mp Gained.\n";

            potions.Play();
            UpdateHpBar();
        }
        else if (PlayerCommand == CommandList.defend)
        {
            prompt.text = "You stands with your shield and ready for the next attack\nArmor temporarily increase\n";
            // Only the displayed armor changes here; the bonus itself is added in EnemyActionPhase
            // from actionCounts[1], and the text goes back to base in the next flipping phase.
            playerStats[3].text = (thePlayer.armorClass + (actionCounts[1] * thePlayer.defendValue)).ToString();
            shieldUp.Play();
        }
    }

    /// <summary>
    /// Returns true when Omega (enemy 2) has a stored deflection, spending one and noting it in the
    /// prompt; for every other enemy it returns false. Callers skip the damage of a landed hit when
    /// it returns true.
    /// </summary>
    bool CheckIfOmega()
    {
        bool isOmega = false;
        if (theEnemy.enemyNum == 2)
        {
            if (deflection >= 1)
            {
                prompt.text += "Omega deflect the damage once\n";
                deflection--;
                magicShield.Play();
                isOmega = true;
            }
        }
        return isOmega;
    }

    /// <summary>
    /// Carries out the enemy's pre-chosen move after the pause following the player's last action,
    /// only while the enemy still has HP. Enemy attacks need the roll strictly above the player's
    /// armor, which gains defendValue per defense card when the player chose defend this round:
    /// armorClass 12, defendValue 2 and 3 defense cards give 18, so a roll of 18 misses and 19
    /// hits.
    /// </summary>
    void EnemyActionPhase()
    {
        if (timer <= 0 && theEnemy.GetHp() > 0)
        {
            //check enemy sprite
            EnemySpriteControl();

            if (EnemyCommand == CommandList.attack && PlayerCommand == CommandList.defend)
            {
                int accDice = theEnemy.GetAccuracy();
                int eneNormalAtk = theEnemy.Attack();
                int pdef = thePlayer.armorClass;

                SetEnemyHitDice(accDice, 0);

                //calculate how much armor the player have
                for (int i = 0; i < actionCounts[1]; i++)
                {
                    pdef += thePlayer.defendValue;
                }

                if (accDice > pdef)
                {
                    thePlayer.Damage(eneNormalAtk);
                    enemyPrompt.text += "You got hit by the enemy, " + eneNormalAtk + " damage is dealed to you\n";

                    playerHurt.Play();

                    // After a landed normal attack, enemy 1 also calls Damage on itself with
                    // vampireLordLifeDrain, which the prompt reports as a drain.
                    if (theEnemy.enemyNum == 1)
                    {
                        enemyPrompt.text += "The Vampire has drain some Hp from the Attack!\n";
                        theEnemy.Damage(theEnemy.vampireLordLifeDrain);
                    }
                }
                else
                {
                    enemyPrompt.text += "The enemy missed the attack\n";
                    hitShield.Play();
                }
                UpdateHpBar();
            }
            else if (EnemyCommand == CommandList.attack)
            {
                int accDice = theEnemy.GetAccuracy();
                int eneNormalAtk = theEnemy.Attack();

                SetEnemyHitDice(accDice, 0);

                if (accDice > thePlayer.armorClass)
                {
                    thePlayer.Damage(eneNormalAtk);
                    enemyPrompt.text += "You got hit by the enemy, " + eneNormalAtk + " damage is dealed to you\n";

                    playerHurt.Play();
                    if (theEnemy.enemyNum == 1)
                    {
                        enemyPrompt.text += "The Vampire has drain some Hp from the Attack!\n";
                        theEnemy.Damage(theEnemy.vampireLordLifeDrain);
                    }
                }
                else
                {
                    enemyPrompt.text += "The enemy missed the attack\n";
                    hitShield.Play();
                }
                UpdateHpBar();
            }
            else if (EnemyCommand == CommandList.defend)
            {
                enemyPrompt.text += "The enemy defend itself\n";
                shieldUp.Play();
                // Omega stores one more deflection each time it defends; deflection is never
                // reset, so unspent ones carry into later rounds.
                if (theEnemy.enemyNum == 2)
                {
                    enemyPrompt.text += "Omega added a layer of deflection!\n";
                    deflection++;
                }
                UpdateHpBar();
            }
            else if (EnemyCommand == CommandList.fireball && PlayerCommand == CommandList.defend)
            {
                int pDef = thePlayer.armorClass;

                //calculate how much armor the player have
                for (int i = 0; i < actionCounts[1]; i++)
                {
                    pDef += thePlayer.defendValue;
                }

                // Three bat attacks, each with roll and damage lowered by 3 and its own die at
                // index 0 to 2, all against the same armor total.
                for (int i = 0; i < 3; i++)
                {
                    int accDice = theEnemy.GetAccuracy() - 3;
                    int eneBatAtk = theEnemy.Attack() - 3;

                    SetEnemyHitDice(accDice, i);

                    if (accDice > pDef)
                    {
                        thePlayer.Damage(eneBatAtk);
                        enemyPrompt.text += "You got hit by the bat, " + eneBatAtk + " damage is dealed to you\n";

                        batsAttack.Play();
                    }
                    else
                    {
                        enemyPrompt.text += "A bat missed the attack\n";
                        hitShield.Play();
                    }
                }
                UpdateHpBar();
            }
            else if (EnemyCommand == CommandList.fireball)
            {
                enemyPrompt.text += "Vampire lord sends three bats attack you\n";
                for (int i = 0; i < 3; i++)
                {
                    int accDice = theEnemy.GetAccuracy() - 3;
                    int eneBatAtk = theEnemy.Attack() - 3;

                    SetEnemyHitDice(accDice, i);

                    if (accDice > thePlayer.armorClass)
                    {
                        thePlayer.Damage(eneBatAtk);
                        enemyPrompt.text += "You got hit by the bat, " + eneBatAtk + " damage is dealed to you\n";

                        batsAttack.Play();
                    }
                    else
                    {
                        enemyPrompt.text += "The bat missed the attack\n";
                        hitShield.Play();
                    }
                }
                UpdateHpBar();
            }
            else if (EnemyCommand == CommandList.heavyAttack && PlayerCommand == CommandList.defend)
            {
                // The enemy heavy attack lowers the roll by 8 and raises damage by 2.
                int accDice = theEnemy.GetAccuracy() - 8;
                int eneHeavyAtk = theEnemy.Attack() + 2;
                int pdef = thePlayer.armorClass;

                SetEnemyHitDice(accDice, 0);
                //calculate how much armor the player have
                for (int i = 0; i < actionCounts[1]; i++)
                {
                    pdef += thePlayer.defendValue;
                }

                if (accDice > pdef)
                {
                    thePlayer.Damage(eneHeavyAtk);
                    enemyPrompt.text += "You got Heavily hit by the enemy, " + eneHeavyAtk + " damage is dealed to you\n";

                    playerHurt.Play();
                }
                else
                {
                    enemyPrompt.text += "The enemy missed the Heavy attack\n";
                    hitShield.Play();
                }
                UpdateHpBar();
            }
            else if (EnemyCommand == CommandList.heavyAttack)
            {
                int accDice = theEnemy.GetAccuracy() - 8;
                int eneHeavyAtk = theEnemy.Attack() + 2;

                SetEnemyHitDice(accDice, 0);

                if (accDice > thePlayer.armorClass)
                {
                    thePlayer.Damage(eneHeavyAtk);
                    enemyPrompt.text += "You got Heavily hit by the enemy, " + eneHeavyAtk + " damage is dealed to you\n";

                    playerHurt.Play();
                }
                else
                {
                    enemyPrompt.text += "The enemy missed the Heavy attack\n";
                    hitShield.Play();
                }
                UpdateHpBar();
            }
            else if (EnemyCommand == CommandList.omegaStrike)
            {
                // Omega's strike skips the roll and armor and deals a flat 10.
                thePlayer.Damage(10);
                enemyPrompt.text += "Omega calls down a lighting from the sky. Dealing massive damage to you.\nHit point -10";
                omegaStrikeAudio.Play();
                UpdateHpBar();
            }
        }
    }
    /// <summary>
    /// Runs every frame while fighting. It takes the repeat count from the confirmed action's card
    /// count, ticks both timers and blocks input. Since timer starts at 0, the first action fires
    /// on the first fight frame and each later one waits turnPauseTime; once all repeats are done
    /// and the pause runs out, the enemy acts, and a further turnPauseTime later the player is
    /// asked to press a key. With a pause of 3 and two attacks: actions at 0 and 3 seconds, enemy
    /// at 6, prompt at 9.
    /// </summary>
    void FightControl()
    {
        //check how many times the player can action in order to play dice sounds
        if (fighting)
        {
            buttonYesNoText.gameObject.SetActive(false);

            // Re-read each frame; once PlayerCommand becomes PlayerTurn no branch matches and the
            // last count is kept.
            if (PlayerCommand == CommandList.attack)
            {
                playerActionTimes = actionCounts[0];
            }
            else if (PlayerCommand == CommandList.defend)
            {
                playerActionTimes = actionCounts[1];
            }
            else if (PlayerCommand == CommandList.fireball)
            {
                playerActionTimes = actionCounts[2];
            }
            else if (PlayerCommand == CommandList.heavyAttack)
            {
                playerActionTimes = actionCounts[3];
            }
            else if (PlayerCommand == CommandList.HpPotion)
            {
                playerActionTimes = actionCounts[4];
            }
            else if (PlayerCommand == CommandList.MpPotion)
            {
                playerActionTimes = actionCounts[5];
            }

            spriteTimer -= Time.deltaTime;
            timer -= Time.deltaTime;

            // Blocks both selection paths until the key press that ends the round.
            playerInput = false;

            PlayerSpriteControl();

            // PlayerActionPhase reads playerActioned as its die index before the increment below.
            if (timer <= 0 && playerActioned < playerActionTimes)
            {
                PlayerActionPhase();

                playerActioned++;

                spriteTimer = spriteTime;
                timer = turnPauseTime;
            }
            else if (timer <= 0 && playerActioned >= playerActionTimes)
            {
                // With EnemyCommand back at idle, later frames in this branch call
                // EnemyActionPhase but it only refreshes the sprite, and AiMovement still waits
                // for fighting to clear. PlayerCommand becomes PlayerTurn, yet Display only resets
                // the round once fighting is false.
                EnemyActionPhase();
                EnemyCommand = CommandList.idle;
                PlayerCommand = CommandList.PlayerTurn;
            }

            // After the enemy acts the timer keeps falling; the continue prompt appears once it is
            // a full pause below zero.
            if (timer <= -turnPauseTime)
            {
                prompt2.text = "Press any key to continue";

                if (Input.anyKeyDown)
                {
                    fighting = false;
                    playerInput = true;
                    // Resetting timer to 0 and the counters lets the next fight run its first
                    // action at once.
                    timer = 0;
                    enemyPrompt.text = "";
                    playerActionTimes = 0;
                    playerActioned = 0;
                    prompt2.text = "";
                }
            }
        }
    }

    /// <summary>
    /// Picks the enemy's next move whenever it is idle and no fight is running, which happens right
    /// after a round ends, and shows its icon. Each enemy steps through a fixed cycle by
    /// enemyActionNum. Icons are indexed 0 attack, 1 defend, 2 bat attack or Omega strike, 3 heavy
    /// attack, and all are hidden before one is shown.
    /// </summary>
    void AiMovement()
    {
        // Enemy 0 alternates attack and defend.
        if(theEnemy.enemyNum == 0)
        {

            if (enemyActionNum == 0)
            {
                if (EnemyCommand == CommandList.idle && fighting == false)
                {
                    EnemyCommand = CommandList.attack;

                    for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                    {
                        enemyActionIcons[i].gameObject.SetActive(false);
                    }

                    enemyActionIcons[0].gameObject.SetActive(true);

                    enemyActionNum++;

                    return;
                }
            }
            else if (enemyActionNum == 1)
            {
                if (EnemyCommand == CommandList.idle && fighting == false)
                {
                    EnemyCommand = CommandList.defend;

                    for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                    {
                        enemyActionIcons[i].gameObject.SetActive(false);
                    }

                    enemyActionIcons[1].gameObject.SetActive(true);

                    enemyActionNum = 0;

                    return;
                }
            }
        }
        else if(theEnemy.enemyNum == 1)
        {
            // Enemy 1 cycles attack, attack, bat attack, defend.
            if (enemyActionNum == 0)
            {
                if (EnemyCommand == CommandList.idle && fighting == false)
                {
                    EnemyCommand = CommandList.attack;

                    for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                    {
                        enemyActionIcons[i].gameObject.SetActive(false);
                    }

                    enemyActionIcons[0].gameObject.SetActive(true);

                    enemyActionNum++;

                    return;
                }
            }
            else if (enemyActionNum == 1)
            {
                if (EnemyCommand == CommandList.idle && fighting == false)
                {
                    EnemyCommand = CommandList.attack;

                    for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                    {
                        enemyActionIcons[i].gameObject.SetActive(false);
                    }

                    enemyActionIcons[0].gameObject.SetActive(true);

                    enemyActionNum++;

                    return;
                }
            }
            else if (enemyActionNum == 2)
            {
                // The bat attack costs 3 MP, taken at the moment it is chosen; with less than 3 MP
                // the step is skipped and defend is chosen on the next frame.
                if (EnemyCommand == CommandList.idle && fighting == false && theEnemy.GetMp() >= 3)
                {
                    EnemyCommand = CommandList.fireball;

                    theEnemy.Cast(3);

                    for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                    {
                        enemyActionIcons[i].gameObject.SetActive(false);
                    }

                    enemyActionIcons[2].gameObject.SetActive(true);

                    enemyActionNum++;

                    return;
                }
                else if (theEnemy.GetMp() < 3) //cant afford cast
                {
                    enemyActionNum++;
                    return;
                }
            }
            else if (enemyActionNum == 3)
            {
                if (EnemyCommand == CommandList.idle && fighting == false)
                {
                    EnemyCommand = CommandList.defend;

                    for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                    {
                        enemyActionIcons[i].gameObject.SetActive(false);
                    }

                    enemyActionIcons[1].gameObject.SetActive(true);

                    enemyActionNum = 0;

                    return;
                }
            }
        }
        else if(theEnemy.enemyNum == 2)
        {

            // Omega cycles defend, heavy attack, attack, heavy attack. At any step, the first time
            // its HP is at or below omegaStrikeHP, that step's move becomes the strike instead,
            // and the cycle still advances.
            if (enemyActionNum == 0)
            {
                if(EnemyCommand == CommandList.idle && fighting == false)
                {
                    if (theEnemy.GetHp() <= omegaStrikeHP && omegaStrike == false)
                    {
                        EnemyCommand = CommandList.omegaStrike;

                        for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                        {
                            enemyActionIcons[i].gameObject.SetActive(false);
                        }

                        enemyActionIcons[2].gameObject.SetActive(true);

                        omegaStrike = true;
                    }
                    else
                    {
                        EnemyCommand = CommandList.defend;

                        for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                        {
                            enemyActionIcons[i].gameObject.SetActive(false);
                        }

                        enemyActionIcons[1].gameObject.SetActive(true);
                    }

                    enemyActionNum++;

                    return;
                }
            }

            else if (enemyActionNum == 1)
            {
                if (EnemyCommand == CommandList.idle && fighting == false)
                {
                    if (theEnemy.GetHp() <= omegaStrikeHP && omegaStrike == false)
                    {
                        EnemyCommand = CommandList.omegaStrike;

                        for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                        {
                            enemyActionIcons[i].gameObject.SetActive(false);
                        }

                        enemyActionIcons[2].gameObject.SetActive(true);

                        omegaStrike = true;
                    }
                    else
                    {
                        EnemyCommand = CommandList.heavyAttack;

                        for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                        {
                            enemyActionIcons[i].gameObject.SetActive(false);
                        }

                        enemyActionIcons[3].gameObject.SetActive(true);
                    }

                    enemyActionNum++;

                    return;
                }
            }
            else if (enemyActionNum == 2)
            {
                if (EnemyCommand == CommandList.idle && fighting == false)
                {
                    if (theEnemy.GetHp() <= omegaStrikeHP && omegaStrike == false)
                    {
                        EnemyCommand = CommandList.omegaStrike;

                        for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                        {
                            enemyActionIcons[i].gameObject.SetActive(false);
                        }

                        enemyActionIcons[2].gameObject.SetActive(true);

                        omegaStrike = true;
                    }
                    else
                    {
                        EnemyCommand = CommandList.attack;

                        for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                        {
                            enemyActionIcons[i].gameObject.SetActive(false);
                        }

                        enemyActionIcons[0].gameObject.SetActive(true);
                    }

                    enemyActionNum++;

                    return;
                }
            }
            else if (enemyActionNum == 3)
            {
                if (EnemyCommand == CommandList.idle && fighting == false)
                {
                    if (theEnemy.GetHp() <= omegaStrikeHP && omegaStrike == false)
                    {
                        EnemyCommand = CommandList.omegaStrike;

                        for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                        {
                            enemyActionIcons[i].gameObject.SetActive(false);
                        }

                        enemyActionIcons[2].gameObject.SetActive(true);

                        omegaStrike = true;
                    }
                    else
                    {
                        EnemyCommand = CommandList.heavyAttack;

                        for (int i = 0; i < enemyActionIcons.Length; i++) //Reset Image
                        {
                            enemyActionIcons[i].gameObject.SetActive(false);
                        }

                        enemyActionIcons[3].gameObject.SetActive(true);
                    }

                    enemyActionNum = 0;
                }
            }

        }
    }

    /// <summary>
    /// Checked every frame. A dead player stops fighting and input and reloads scene 0 on a key
    /// press; a dead enemy stops input and loads the scene picked by its enemyNum on a key press.
    /// Both checks run in turn, so if both sides reach zero in one frame the enemy's message is the
    /// one left in the prompt.
    /// </summary>
    void WinLose()
    {
        if (thePlayer.GetHp() <= 0)
        {
            fighting = false;
            playerInput = false;
            prompt.text = "Oh no, you got killed!" + "\n\nPress any key to restart";

            // Hidden while waiting for the key; LoadScene finishes on a later frame, so the rest
            // of this frame still runs after it.
            thePlayer.gameObject.SetActive(false);

            if (Input.anyKeyDown)
            {
                SceneManager.LoadScene(0);
            }
        }

        if (theEnemy.GetHp() <= 0)
        {
            playerInput = false;
            
            //enemy with id 0 is a stage monster
            if (theEnemy.enemyNum == 0)
            {
                // Enemy 0 leads to scene 4, enemy 1 to scene 5 and enemy 2 to scene 6.
                prompt.text = "You have successfully kill the monster!\n\nPress any key to proceed to next stage.";
                if (Input.anyKeyDown)
                {
                    SceneManager.LoadScene(4);
                }
                theEnemy.gameObject.SetActive(false);
            }
            //enemy with id 1 is the vampire lord
            else if (theEnemy.enemyNum == 1)
            {
                prompt.text = "You have successfully kill the monster!\n\nPress any key to proceed to the Boss.";
                if (Input.anyKeyDown)
                {
                    SceneManager.LoadScene(5);
                }
                theEnemy.gameObject.SetActive(false);
            }
            //enemy with id 2 is the Omega final boss
            else if (theEnemy.enemyNum == 2)
            {
                prompt.text = "You did it! You have defeated Omega and save the world from Chaos!\n\nPress any key to end";
                if (Input.anyKeyDown)
                {
                    SceneManager.LoadScene(6);
                }
                theEnemy.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shuffles by moving cards on screen, not array entries: maxSwap times it picks two random
    /// indices and exchanges their positions, skipping a pick of the same index twice. The integer
    /// Random.Range excludes its upper bound, so indices run from 0 to deckLength minus 1.
    /// </summary>
    void Swap()
    {
        for (int i = 0; i < maxSwap; i++)
        {
            card_1 = Random.Range(0, deckLength);
            card_2 = Random.Range(0, deckLength);

            GameObject temp_card_1 = deck[card_1];
            GameObject temp_card_2 = deck[card_2];

            Vector3 temp_card_1_pos = temp_card_1.transform.position;
            Vector3 temp_card_2_pos = temp_card_2.transform.position;

            if (card_1 != card_2)
            {
                temp_card_1.transform.position = temp_card_2_pos;
                temp_card_2.transform.position = temp_card_1_pos;
            }
        }

    }

    /// <summary>
    /// Runs on every left-button release and plays the flip sound each time, whatever the phase.
    /// </summary>
    void Check()
    {
        cardFlip.Play();
        if (PlayerCommand == CommandList.flipingPhase)
        {
            // Cards at state 1 are added to checkCard and marked 2, so each card is counted once
            // even though this scan repeats on every release.
            for (int i = 0; i < deckLength; i++)
            {
                if (deck[i].GetComponent<Card>().state == 1)
                {

                    checkCard.Add(deck[i].GetComponent<Card>().cardName);
                    deck[i].GetComponent<Card>().state = 2;
                }
            }
            // When exactly flipTimes cards are collected, they are counted, the unpicked cards are
            // hidden and the phase moves to idle, where Display builds the menu.
            if (checkCard.Count == flipTimes)
            {
                CardCompare(checkCard);
                prompt.text = "";

                //remove the non-selected card
                for (int i = 0; i < deckLength; i++)
                {
                    if (deck[i].GetComponent<Card>().state == 0)
                    {
                        deck[i].gameObject.SetActive(false);
                    }
                }

                PlayerCommand = CommandList.idle;
            }
        }
    }

    /// <summary>
    /// Turns card names into counts; a name matching none of the six is ignored. Attack, Attack,
    /// Defense, Fireball, Fireball, Fireball give counts 2, 1, 3, 0, 0, 0 and enable choices 1 to
    /// 3.
    /// </summary>
    void CardCompare(List<string> checkCard)
    {
        foreach (string i in checkCard)
        {
            if (i == "Attack")
            {
                actionCounts[0]++;
            }
            else if (i == "Defense")
            {
                actionCounts[1]++;
            }
            else if (i == "Fireball")
            {
                actionCounts[2]++;
            }
            else if (i == "HeavyAttack")
            {
                actionCounts[3]++;
            }
            else if (i == "HPPotion")
            {
                actionCounts[4]++;
            }
            else if (i == "ManaPotion")
            {
                actionCounts[5]++;
            }
        }

        // Cleared only in the PlayerTurn reset, so these flags hold for the whole round, including
        // after an N returns to the menu.
        if (actionCounts[0] > 0)
        {
            actionBool[0] = true;
        }
        if (actionCounts[1] > 0)
        {
            actionBool[1] = true;
        }
        if (actionCounts[2] > 0)
        {
            actionBool[2] = true;
        }
        if (actionCounts[3] > 0)
        {
            actionBool[3] = true;
        }
        if (actionCounts[4] > 0)
        {
            actionBool[4] = true;
        }
        if (actionCounts[5] > 0)
        {
            actionBool[5] = true;
        }
    }

    /// <summary>
    /// Copies current HP and MP into the sliders and texts; called once in Start and after each
    /// action that can change them.
    /// </summary>
    void UpdateHpBar()
    {
        enemyHpBar.value = theEnemy.GetHp();
        playerHpBar.value = thePlayer.GetHp();
        playerMpBar.value = thePlayer.GetMp();

        enemyHpText.text = "HP: " + theEnemy.GetHp() + "/" + enemyMaxHp;
        playerHpText.text = "HP:" + thePlayer.GetHp() + "/" + playerMaxHp;
        playerMpText.text = "MP: " + thePlayer.GetMp() + "/" + playerMaxMp;
    }

    /// <summary>
    /// Shows or hides one player die by the current command alone, whatever diceNumber is: for
    /// attack and heavy attack it shows the number and plays the roll sound, for anything else it
    /// is hidden and cleared. DiceAnimatorControl then decides between rolling and frozen.
    /// </summary>
    void SetPlayerHitDice(int diceNumber, int index)
    {
        //if command is NOT related to dice related actions, set them all to null
        if (PlayerCommand == CommandList.attack || PlayerCommand == CommandList.heavyAttack)
        {
            playerDices[index].SetActive(true);
            playerDicesText[index].text = diceNumber.ToString();

            //on the confirm screen this runs each frame: let the roll play through
            if (fighting || !diceRollSFX.isPlaying) diceRollSFX.Play();
            DiceAnimatorControl(playerDices[index]);
        }
        else
        {
            playerDices[index].SetActive(false);
            playerDicesText[index].text = "";

            DiceAnimatorControl(playerDices[index]);
        }
    }

    /// <summary>
    /// Enemy dice show only for attack-type moves, with no sound or animation change.
    /// </summary>
    void SetEnemyHitDice(int diceNumber, int index)
    {
        if (EnemyCommand == CommandList.attack || EnemyCommand == CommandList.heavyAttack || EnemyCommand == CommandList.fireball)
        {
            enemyDices[index].SetActive(true);
            enemyDicesText[index].text = diceNumber.ToString();
        }
        else
        {
            enemyDices[index].SetActive(false);
            enemyDicesText[index].text = "";
        }
    }

    /// <summary>
    /// Inactive dice are left alone. Outside a fight an active die animates; during a fight its
    /// animator is stopped and its sprite set to emptyDice while its label holds the roll.
    /// </summary>
    void DiceAnimatorControl(GameObject dice)
    {
        if (dice.activeSelf == true && fighting == false)
        {
            dice.GetComponent<Animator>().speed = 1;
        }
        else if(dice.activeSelf == true && fighting == true)
        {
            dice.GetComponent<Animator>().speed = 0;

            dice.gameObject.GetComponent<SpriteRenderer>().sprite = emptyDice;
        }
    }

    /// <summary>
    /// Shows the pose for the confirmed action while fighting and spriteTimer is above zero, and
    /// the idle pose otherwise; each player action resets spriteTimer, so the pose lasts spriteTime
    /// seconds after every repetition. While fighting with a command outside these groups, the
    /// sprite is left unchanged.
    /// </summary>
    void PlayerSpriteControl()
    {
        if (fighting == true && spriteTimer > 0)
        {
            if (PlayerCommand == CommandList.attack || PlayerCommand == CommandList.heavyAttack)
            {
                thePlayer.GetComponent<SpriteRenderer>().sprite = thePlayer.playerAttackSprite;
            }
            else if (PlayerCommand == CommandList.fireball || PlayerCommand == CommandList.HpPotion || PlayerCommand == CommandList.MpPotion)
            {
                thePlayer.GetComponent<SpriteRenderer>().sprite = thePlayer.playerSpellSprite;
            }
            else if (PlayerCommand == CommandList.defend)
            {
                thePlayer.GetComponent<SpriteRenderer>().sprite = thePlayer.playerDefendSprite;
            }
        }
        else
        {
            thePlayer.GetComponent<SpriteRenderer>().sprite = thePlayer.playerIdleSprite;
        }
    }

    /// <summary>
    /// During a fight the attack sprite is shown for any offensive move, while a defending or idle
    /// enemy keeps its current sprite; the idle sprite returns when this is called outside a fight,
    /// as in the flipping phase.
    /// </summary>
    void EnemySpriteControl()
    {
        if (fighting == true)
        {
            if (EnemyCommand == CommandList.attack || EnemyCommand == CommandList.heavyAttack
                || EnemyCommand == CommandList.fireball || EnemyCommand == CommandList.omegaStrike)
            {
                theEnemy.GetComponent<SpriteRenderer>().sprite = theEnemy.enemyAttackSprite;
            }
        }
        else
        {
            theEnemy.GetComponent<SpriteRenderer>().sprite = theEnemy.enemyIdleSprite;
        }
    }
}
