/*
 * Puts a given message into an assigned text, reached through a static instance set in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMessage : MonoBehaviour
{
    public static ShowMessage msg;

    public Text text;

    void Start()
    {
        msg = this;
    }

    public void showMsg(string message)
    {
        text.text = message;
    }
}
