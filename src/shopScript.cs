/*
 * Draws the shop shown between levels and spends gameScript.Score on upgrades: double shot, then
 * triple shot, the mega cannon, max health and healing. When a one-time item is bought, a static
 * flag hides its button and destroys its image on every later draw. loseScript clears those flags
 * and resets the prices.
 */
using UnityEngine;

public class shopScript : MonoBehaviour {

    public static int HealCost = 1;
    public static int MaxCost = 1;
    public GameObject DSImg;
    public GameObject TSImg;
    public GameObject MegaC;
    public static bool remove1;
    public static bool remove2;
    public static bool remove3;
    public AudioSource purchase;
    public AudioSource healed;


    void OnGUI() {
        GUI.Box(new Rect(240, 120, 45, 60), "\n" + gameScript.Score + ""); //Money

        /*if player has enough money, apply improvement*/
        if (launcher2.doubleShot == false) {
            // The button is drawn and checked before the score, so a click without 500 points does
            // nothing.
            if (GUI.Button(new Rect(820, 105, 105, 30), "500") && gameScript.Score >= 500) {
                gameScript.Score -= 500;
                launcher2.doubleShot = true;
                remove1 = true;
                purchase.Play();
                gameScript.tripleShotButton = true;
            }
        }
        // The remove flags are static, so images of items bought on an earlier shop visit are
        // destroyed again whenever the shop loads.
        if (remove1 == true) {
            Destroy(DSImg);
        }
        if (gameScript.tripleShotButton == true) {
			// Triple shot appears only after double shot is bought, and it takes over the same
			// button rectangle.
			TSImg.transform.position=new Vector3(-0.176f,1.922f, TSImg.transform.position.z); //triple shot Image position

            if (GUI.Button(new Rect(820, 105, 105, 30), "1000") && gameScript.Score >= 1000) {
                gameScript.Score -= 1000;
                launcher2.tripleShot = true;
                purchase.Play();
                remove2 = true;
                gameScript.tripleShotButton = false;
            }
        }
        if (remove2 == true) {
            Destroy(TSImg);
        }
        if (gameScript.MegaBought == false) {
		    if(GUI.Button(new Rect(820, 190, 105, 30), "750") && gameScript.Score >= 750) {
                gameScript.MegaBought = true;
                remove3 = true;
                purchase.Play();
                gameScript.Score -= 750;
            }
        }
        if (remove3 == true) {
            Destroy(MegaC);
        }
        // Each purchase adds 5 max health and raises the next cost.
        if (GUI.Button(new Rect(820, 275, 105, 30), "Max Health +\n" + (1000 * MaxCost)) && gameScript.Score >= 1000 * MaxCost) {
            // HealthUpg makes gameScript.Start fill health to MaxHealth at every later level; the
            // price goes 1000, 2000, 3000 and so on.
            gameScript.Score -= 1000 * MaxCost;
            healed.Play();
            gameScript.HealthUpg = true;
            gameScript.MaxHealth += 5;
            MaxCost++;
        }
        if (GUI.Button(new Rect(820, 360, 105, 30), "Restore HP\n" + (250 * HealCost)) && gameScript.Score >= 250 * HealCost) {
            gameScript.Score -= 250 * HealCost;
            healed.Play();
            // Healing adds 5 but is capped at MaxHealth, so 8 of 10 becomes 10; each purchase
            // raises the price by 250.
            gameScript.Health += 5;
            HealCost++;
            if (gameScript.MaxHealth < gameScript.Health)
            {
                gameScript.Health = gameScript.MaxHealth;
            }
        }
    }
}
