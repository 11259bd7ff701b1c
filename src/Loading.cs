/*
 * Holds the loading screen through a static instance. When asked, it switches its object off after
 * half a second.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public static Loading loadScript;

    void Start()
    {
        loadScript = this;
    }

    public void HideLoadingDeleay()
    {
        Invoke("HideLoading", 0.5f);
    }

    void HideLoading()
    {
        gameObject.SetActive(false);
    }
}
