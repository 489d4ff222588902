/*
 * Exposes a Save_score reference, four numbered integers and a current score as Inspector fields;
 * Start calls get_scores.
 */
using UnityEngine;
using UnityEngine.UI;

public class Highscore : MonoBehaviour {	
	
	public Save_score saves;
	private GameObject UI_target;
	public UISprite yourSprite;
	public int num1;
	public int num2;
	public int num3;
	public int num4;
	public int current_score;
	
	void Start () {
		get_scores();
	}
	
	void get_scores(){
	}
	
	void Update () {
		
	}
}
