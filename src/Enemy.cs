using UnityEngine;
public class Enemy : MonoBehaviour
{
    //The HP Enemy has.
    [SerializeField]
    private int Hp;
    //The MaxHp Enemy should have.
    public int maxHp = 20;
    //Enemy's Armor Class
    [SerializeField]
    public int armorClass;
    public int CurrentArmor = 8;
    //The armor Enemy gains when it defends.
    public int defendValue = 4;
    //Enemy's MagicPoint
    [SerializeField]
    private int magicPoint;
    public int maxMp = 0;

    //The minimum attack value Enemy should have.
    public int minAtk = 2;
    //The maximum attack value Enemy should have.
    public int maxAtk = 5;
    //The minimum accuracy Enemy should have.
    public int minAcc = 5;
    //The maximum accuracy Enemy should have.
    public int maxAcc = 15;
    //Enemy's attack value in string format.
    public string atkValue = "2~5";
    //Enemy's accuracy in string format
    public string accValue = "5~15";

    //Enemy's id: 0 is a stage monster, 1 is the vampire lord, 2 is the Omega final boss.
    public int enemyNum;
    //The damage the vampire lord takes from each hit he lands; below zero, so it heals him.
    public int vampireLordLifeDrain = -2;

    //Enemy's basic idle sprite.
    [SerializeField]
    public Sprite enemyIdleSprite;
    //Enemy's attack sprite.
    [SerializeField]
    public Sprite enemyAttackSprite;

    // Start is called before the first frame update.
    void Start()
    {
        Hp = maxHp;
        magicPoint = maxMp;
        armorClass = CurrentArmor;
    }

    //Calculate Enemy's attack accuracy. Will be called at the start of each attack.
    public int GetAccuracy()
    {
        return Random.Range(minAcc, maxAcc + 1);
    }
    //Calculate Enemy's attack value. Will be called if an Enemy's attack ultimately hit Player.
    public int Attack()
    {
        return Random.Range(minAtk, maxAtk + 1);
    }
    //Enemy's armor while it defends.
    public int Defend()
    {
        return armorClass + defendValue;
    }
    //The amount of MP Enemy will cost when casting a spell.
    public void Cast(int cost)
    {
        this.magicPoint -= cost;
    }
    //Get Enemy's HP. Will be called when updating things regarding to the HP part.
    public int GetHp()
    {
        if (Hp >= maxHp)
        {
            Hp = maxHp;
        }
        return Hp;
    }
    //Get Enemy's MP. Will be called when updating things regarding to the MP part.
    public int GetMp()
    {
        return magicPoint;
    }
    //Take the damage Enemy's dealt by Player; a negative damage heals.
    public void Damage(int damage)
    {
        this.Hp -= damage;
    }
}
