using UnityEngine;

/// <summary>
/// Scrolls the background by moving its material's texture offset with scaled time.
/// </summary>
public class BGMOVE : MonoBehaviour {

    public float offset;

	void Update () {
        offset += Time.deltaTime * 0.1f;
        GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (offset, 0);
	}
}
