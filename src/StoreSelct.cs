/*
 * Runs a shop screen: Awake shows the stored money balance, seeding 100 when none exists, and each
 * item button spends through MoneyManager, which deducts and refreshes the label only when the
 * balance covers the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreSelct : MonoBehaviour
{
    [SerializeField]
    private Text shojikinText;

    [SerializeField]
    private Button fireButton;

    private string moneySt = "money";

    private void Awake()
    {
        int money;

        if(ES2.Exists(moneySt))
        {
            money = ES2.Load<int>(moneySt);
        }
        else
        {
            ES2.Save(100,moneySt);
            money = 100;
        }

        shojikinText.text = money + "  P";
    }

    public void HealItem()
    {
        // A heal purchase adds one to the stored heal count, starting it at 1.
        bool purchased = MoneyManager(30);

        if(purchased)
        {
            if(!ES2.Exists("heal"))
            {
                ES2.Save(1,"heal");
            }
            else
            {
                int heal = ES2.Load<int>("heal");
                heal++;
                ES2.Save(heal,"heal");
            }
        }
    }

    public void FireItem()
    {
        bool purchased = MoneyManager(80);

        if(purchased)
        {
            ES2.Save(true,"fire");
            fireButton.interactable = false;
        }
    }

    private bool MoneyManager(int howMuch)
    {
        if(ES2.Exists(moneySt))
        {
            int money = ES2.Load<int>(moneySt);

            // From 100, buying a heal (30) leaves 70, after which the fire item (80) is refused
            // and nothing changes.
            if(money >= howMuch)
            {
                money -= howMuch;

                ES2.Save(money,moneySt);
                shojikinText.text = money + "  P";
                return true;
                
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
