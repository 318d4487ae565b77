/*
 * On Awake, applies uiRect as the UV rect of this object's UITexture, if one exists; the default
 * covers the full texture.
 */
using FullSerializer;
using Zi;
using UnityEngine;

public class UITextureBehaviour : MonoBehaviour {
	
	public Rect uiRect = new Rect(0f, 0f, 1f, 1f);
	
	void Awake () {
		UITexture uitexture = GetComponent<UITexture>();
		if(uitexture != null) {
			uitexture.uvRect = uiRect;
		}
	}
}
