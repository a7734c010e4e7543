/*
 * Runs an in-game shop. Hovering the counter and pressing E opens a paused panel that lists items
 * from itemsInShop, filtered by category buttons, with one buy button per shown item.
 * ConstructShop fills the buttons and records in shownItems which item index each button shows.
 * shopButtonPressed uses that map to charge playerMoney and add one unit to the GameController's
 * inventory count. itemPrices is read with the same index as itemsInShop, so the two arrays must
 * line up.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class Shop : MonoBehaviour {

    public GameController ctrl;
    public bool shopIsShowing;
    /// <summary>
    /// start is the first itemsInShop index scanned when the list is built, so items before it are
    /// never shown.
    /// </summary>
    public int start;
    public int[] itemQuantities;
    public float[] itemPrices;
    public float playerMoney;
    public GameObject shop;
    public GameObject shopPrompt;
    public GameObject[] shopButtons;
    public GameObject[] itemsInShop;
    public GameObject[] categoryButtons;
    public Text moneyDisplay;
    public Text inShopMoneyDisplay;
    public Text[] categoryDisplay;
    public Text[] priceDiplay;
    public int[] shownItems;

    void Start () {
        ctrl        = Camera.main.GetComponent<GameController>();
        // Each button passes its own index, and buys the item that ConstructShop put on it.
        shopButtons[0].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(0); });
        shopButtons[1].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(1); });
        shopButtons[2].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(2); });
        shopButtons[3].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(3); });
        shopButtons[4].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(4); });
        shopButtons[5].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(5); });
        shopButtons[6].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(6); });
        shopButtons[7].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(7); });
        shopButtons[8].GetComponent<Button>().onClick.AddListener(delegate { shopButtonPressed(8); });

        // The first category button passes an empty string, which ConstructShop treats as no
        // filter.
        categoryButtons[0].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop(""); });
        categoryButtons[1].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("GPU"); });
        categoryButtons[2].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("CPU"); });
        categoryButtons[3].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("Motherboard"); });
        categoryButtons[4].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("Memory"); });
        categoryButtons[5].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("Storage"); });
        categoryButtons[6].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("PSU"); });
        categoryButtons[7].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("Case"); });
        categoryButtons[8].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("Cooling"); });
        categoryButtons[9].GetComponent<Button>().onClick.AddListener(delegate { ConstructShop("Misc"); });
    }

    void Update () {
        // The "0.##" format keeps the leading zero and drops trailing zeros, so 0.5 shows as
        // "$ 0.5" and zero as "$ 0".
        moneyDisplay.text = "$ " + playerMoney.ToString("0.##");
        inShopMoneyDisplay.text = "$ " + playerMoney.ToString("0.##");
    }

    public void ToggleShop() {
        shopIsShowing = !shopIsShowing;
        // Showing the shop pauses the GameController and hiding it unpauses it; the hover prompt
        // is hidden either way.
        ctrl.paused = shopIsShowing;
        shop.SetActive(shopIsShowing);
        shopPrompt.SetActive(false);
    }

    public void ConstructShop(string type) {
        foreach (GameObject button in shopButtons ) {
            button.SetActive(true);
            button.GetComponentInChildren<Text>().text = "Empty";
        }
        int j = 0;
        // shownItems is rebuilt on each call. Entries for buttons left without an item stay 0, but
        // those buttons are hidden below.
        shownItems = new int[shopButtons.Length];
        // Filling stops at whichever runs out first, items or buttons; for example, with 9 buttons
        // and 12 matching items, items after the ninth are not shown.
        for (int i = start; i < itemsInShop.Length && j < shopButtons.Length; i++)
        {
            if (type == string.Empty || itemsInShop[i].GetComponent<ComponentPC>().category == type)
            {
                shownItems[j] = i;
                // j is incremented here, so the category and price labels below use j - 1 to reach
                // the same button.
                shopButtons[j++].GetComponentInChildren<Text>().text = itemsInShop[i].GetComponent<ComponentPC>().Name;
                categoryDisplay[j - 1].text = itemsInShop[i].GetComponent<ComponentPC>().category;
                // Prices use the default float formatting, so a price of 12.5 shows as $12.5.
                priceDiplay[j - 1].text = "$" + itemPrices[i];
            }
        }
        // Buttons still labelled Empty received no item in this pass and are hidden.
        foreach (GameObject b in shopButtons)
        {
            if (b.GetComponentInChildren<Text>().text == "Empty")
            {
                b.SetActive(false);
            }
        }
    }

    void OnMouseOver() {
        if (shopIsShowing == false)
        {
            shopPrompt.SetActive(true);
        }
        // OnMouseOver runs each frame the cursor is over the counter, so a single E press toggles
        // the shop once; opening always starts with the unfiltered list.
        if (Input.GetKeyDown(KeyCode.E))
        {
            if(shopIsShowing == false)
            {
                ToggleShop();
                ConstructShop("");
            }
            else
            {
                ToggleShop();
            }
        }
    }

    void OnMouseExit() {
        shopPrompt.SetActive(false);
    }

    public void shopButtonPressed(int id) {
        // A price exactly equal to the player's money can be bought.
        int i = shownItems[id];
        if (playerMoney >= itemPrices[i]) {
            // Each shop item must also be in ctrl.itemsInInventory, because its position there
            // selects which quantity to increase.
            ctrl.itemQuantities[Array.IndexOf(ctrl.itemsInInventory.ToArray(), itemsInShop[i])]++;
            playerMoney -= itemPrices[i];
        }
    }
}

/// <summary>
/// Holds one item together with a quantity and a price.
/// </summary>
public class ShopItem {
    public GameObject item;
    public int quantity;
    public float price;
}
