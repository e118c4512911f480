using UnityEngine;

public class MakeInvisible : MonoBehaviour {

    public float p1;
    public float p2;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Hides the first child only while x lies strictly between p1 and p2. The object must have
        // at least one child.
        if ((transform.position.x > p1) && (transform.position.x < p2))
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
	}
}
