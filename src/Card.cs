using UnityEngine;
public class Card : MonoBehaviour
{
    //The card's state: 0 is face down, 1 is flipped by Player but not yet counted, 2 is counted.
    public int state;
    //The action the card gives: Attack, Defense, Fireball, HeavyAttack, HPPotion or ManaPotion.
    public string cardName;

    //Flip the card when Player clicks it face down.
    void OnMouseDown()
    {
        if (state == 0)
        {
            state = 1;
        }
    }
}
