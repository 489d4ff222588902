/*
 * Puts one of the five public textures, picked at random, on this object's material at start.
 */
using UnityEngine;

public class RandomCarTexture : MonoBehaviour {

	public Texture2D Tex1;
	public Texture2D Tex2;
	public Texture2D Tex3;
	public Texture2D Tex4;
	public Texture2D Tex5;

	// Use this for initialization
	void Start () {
		// The int overload excludes 6, giving 0 to 5; 0 is remapped to 1, so Tex1 is picked twice
		// as often as the others.
		int temp = Random.Range(0,6); 
		
		if(temp==0){
			temp = 1;
		}

		if(temp==6){
			temp = 5;
		}
		Debug.Log(temp);

		// The field is looked up by reflection from "Tex" plus the number, so the fields must keep
		// the names Tex1 to Tex5.
		renderer.material.mainTexture = (Texture2D)this.GetType().GetField("Tex"+temp).GetValue(this);
			       
	}


}
