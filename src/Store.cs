/*
 * Shows the saved coin count in the store's text. It needs coinsText assigned first, and a missing
 * count shows as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    public static Store storeScript;

    public Text coinsText;

    void Start()
    {
        storeScript = this;
    }

    public void UpdateStore()
    {
        coinsText.text = PlayerPrefs.GetInt("Coins").ToString();
    }
}
