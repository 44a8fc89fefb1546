using UnityEngine;
/// <summary>
/// Keeps HP and MP at or below maxHp and maxMp through the checks in Update, GetHp and Cast.
/// </summary>
public class Player : MonoBehaviour
{
    //The HP Player has.
    [SerializeField]
    private int Hp;
    //The MaxHp Player should have.
    public int maxHp = 30;
    //Player's Armor Class
    [SerializeField]
    public int armorClass;
    public int CurrentArmor = 8;
    //Player's MagicPoint
    [SerializeField]
    private int magicPoint;
    public int maxMp = 9;

    [SerializeField]
    public int defendValue;
    //The minimum attack value Player should have.
    public int minAtk = 2;
    //The maximum attack value Player should have.
    public int maxAtk = 6;
    //Player's attack value.
    [SerializeField]
    private int attackValue;
    //The minimum accuracy Player should have.
    public int minAcc = 5;
    //The maximum accuracy Player should have.
    public int maxAcc = 15;
    //Player's basic accuracy for attacking.
    [SerializeField]
    private int accuracy;
    //Player's attack value in string format.
    public string atkValue = "2~6";
    //Player's accuracy in string format
    public string accValue = "5~15";
    //Heavy attack's accuracy offset
    public int heavyAttackACCOffset = 7;
    //Heavy attack's attack value offset
    public int heavyAttackValueOffset = 4;
    //Fireball's damage value offset.
    public int fireballValueOffset = 2;
    //The healing value from each HP healing potion.
    public int HPHealValue = 4;
    //The restore value from each MP restore potion.
    public int MPHealValue = 2;

    //Player's basic idle sprite.
    [SerializeField]
    public Sprite playerIdleSprite;
    //Player's attack sprite.
    [SerializeField]
    public Sprite playerAttackSprite;
    //Player's spell casting sprite.
    [SerializeField]
    public Sprite playerSpellSprite;
    //Player's defend sprite.
    [SerializeField]
    public Sprite playerDefendSprite;

    // Start is called before the first frame update.
    void Start()
    {
        // Later changes to maxHp, maxMp or CurrentArmor do not refill these values.
        Hp = maxHp;
        magicPoint = maxMp;
        armorClass = CurrentArmor;
    }

    // Update is called once per frame.
    void Update()
    {
        // Cuts back any heal past the cap each frame, e.g. 28 HP plus a 4 HP potion gives 30.
        if (Hp >= maxHp)
        {
            Hp = maxHp;
        }
        if (magicPoint >= maxMp)
        {
            magicPoint = maxMp;
        }
    }

    //Calculate Player's attack accuracy. Will be called at the start of each attack.
    public int GetAccuracy()
    {
        // Integer Random.Range excludes its upper bound, so the +1 makes the roll inclusive: 5 to
        // 15 with the defaults.
        accuracy = Random.Range(minAcc, maxAcc + 1);
        return accuracy;
    }
    //Calculate Player's attack value. Will be called if a Player's attack ultimately hit the Enemy.
    public int Attack()
    {
        // Same +1 as in GetAccuracy, giving 2 to 6 inclusive by default.
        attackValue = Random.Range(minAtk, maxAtk + 1);
        return attackValue;
    }
    //The amount of MP Player will cost when casting a spell. Will be called whenever a new spell is used.
    public void Cast(int cost)
    {
        // A negative cost adds MP, which the check below caps at maxMp.
        this.magicPoint -= cost;
        if (magicPoint >= maxMp)
        {
            magicPoint = maxMp;
        }
    }
    //Get Player's HP. Will be called when updating things regarding to the HP part.
    public int GetHp()
    {
        // Clamped here too, so a read between a heal and the next Update never exceeds maxHp.
        if (Hp >= maxHp)
        {
            Hp = maxHp;
        }
        return Hp;
    }
    //Get Player's MP. Will be called when updating things regarding to the MP part.
    public int GetMp()
    {
        return magicPoint;
    }
    //Take the damage Player's dealt by the Enemy.
    public void Damage(int damage)
    {
        this.Hp -= damage;
    }
}
