/*
 * Shows the player's saved coin count on the play screen's text. Its static instance is set in
 * Start, and a missing count reads 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayUI : MonoBehaviour
{
    public static PlayUI playUIScript;

    public Text coinsText;

    void Start()
    {
        playUIScript = this;
    }

    public void updatePlayData()
    {
        coinsText.text = PlayerPrefs.GetInt("Coins").ToString();
    }
}
