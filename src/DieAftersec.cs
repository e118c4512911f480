/*
 * Hides its object half a second after each enable; disabling cancels the pending call.
 */
using UnityEngine;

public class DieAftersec : MonoBehaviour {

    void OnEnable()
    {
        Invoke("Destroy", 0.5f);
    }
    public void Destroy()
    {

        this.gameObject.SetActive(false);
    }
    void OnDisable()
    {
        this.CancelInvoke();
    }
}
