/*
 * Hides its object two seconds after each enable; disabling cancels the pending call.
 */
using UnityEngine;

public class DieAfter2sec : MonoBehaviour {

    void OnEnable () {
        Invoke("Destroy",2f);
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
